/*
 * Turns EasyJoystick move events and screen-edge presses into movement and rotation values held in
 * public static fields, together with flags that say whether each stick is active. Handlers pick
 * their branch by joystick name. The left and move sticks write moveJoyStickX/Y, while the right,
 * fire and rotate sticks and the screen presses write rotateJoyStickX/Y. The fire and move sticks
 * are reduced to a unit direction by normalize_direction, which can first remove the upward or
 * downward part according to my_auto_rotate_lit. A move-end event zeroes the values of the
 * released stick.
 */
using System;
using UnityEngine;

public class JoystickControl : MonoBehaviour
{
   public JoystickControl instance;
   public static float moveJoyStickX;
   public static float moveJoyStickY;
   public static float rotateJoyStickX;
   public static float rotateJoyStickY;
   public static bool isMoveJoyStick;
   public static bool isRotateJoyStick;
   /// <summary>
   /// Set through reset_true_sniper_aiming and reset_false_sniper_aiming. While it is true,
   /// fire-stick turning is scaled by slowRate_for_aiming.
   /// </summary>
   public bool is_sniper_aiming;
   public static float slowRate_for_aiming = 0.3F;
   public static float BASE_MOVE_DATA = 0.15F;
   [HideInInspector]
   public static float fire_sensitivityX = 0.2F;
   [HideInInspector]
   public static float fire_sensitivityY = 0.2F;
   [HideInInspector]
   public static float rotate_sensitivityX = 2F;
   public static float rotate_speed = -0.5F;
   public static float move_sense_X = 0.7F;
   public static float move_sense_Y = 0.7F;
   public static int rotate_state = 1;
   public static float rotate_nature_X = 0.6F;
   public static float rotate_nature_Y = 0.3F;
   public auto_rotate_limit my_auto_rotate_lit;
   private float moveJoyStick_X;
   private float moveJoyStick_Y;
   public float test_moveJoyStickX;
   public float test_moveJoyStickY;
   
   public void reset_true_sniper_aiming() {
      is_sniper_aiming = true;
   }
   
   public void reset_false_sniper_aiming() {
      is_sniper_aiming = false;
   }
   
   private void Start() {
      instance = this;
   }
   
   private void Update() {
   }
   
   /// <summary>
   /// The handlers are added on enable and removed on disable, which a destroy also runs.
   /// </summary>
   private void OnEnable() {
      EasyJoystick.On_JoystickMove += OnJoystickMove; //每帧都要执行
      EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
   }
   
   private void OnDisable() {
      EasyJoystick.On_JoystickMove -= OnJoystickMove;
      EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
   }
   
   public void On_TouchStart(Gesture gesture) {
   }
   
   private void OnJoystickMoveEnd(MovingJoystick move) {
      // The end handler checks the same names as the move handler. A name that matches none of
      // them leaves every value unchanged.
      if ((move.joystickName == "LeftJoystick")) {
         moveJoyStickX = 0f;
         moveJoyStickY = 0f;
         isMoveJoyStick = false;
      }
      else if ((move.joystickName.Equals("RightJoystick"))) {
         rotateJoyStickX = 0f;
         rotateJoyStickY = 0f;
         isRotateJoyStick = false;
      }
      else if ((move.joystickName.Equals("fire_Joystick"))) {
         rotateJoyStickX = 0f;
         rotateJoyStickY = 0f;
         isRotateJoyStick = false;
      }
      else if ((move.joystickName.Equals("rotate_Joystick"))) {
         rotateJoyStickX = 0f;
         isRotateJoyStick = false;
      }
      else if ((move.joystickName.Equals("move_Joystick"))) {
         moveJoyStickX = 0f;
         moveJoyStickY = 0f;
         isMoveJoyStick = false;
      }
   }
   
   private void OnJoystickMove(MovingJoystick move) {
      // While the weapon switch is shown, every move event zeroes both sticks and clears both
      // flags, so the player neither moves nor turns.
      if (BattleUIControl.isShowChangeWeapons) {
         moveJoyStickX = 0f;
         moveJoyStickY = 0f;
         rotateJoyStickX = 0f;
         rotateJoyStickY = 0f;
         isMoveJoyStick = false;
         isRotateJoyStick = false;
      }
      else {
         if ((move.joystickName == "LeftJoystick")) {
            moveJoyStickX = move.joystickAxis.x * move_sense_X;
            moveJoyStickY = move.joystickAxis.y * move_sense_Y;
            isMoveJoyStick = true;
         }
         else if ((move.joystickName.Equals("RightJoystick"))) {
            rotateJoyStickX = move.joystickAxis.x;
            rotateJoyStickY = move.joystickAxis.y;
            isRotateJoyStick = true;
         }
         else if ((move.joystickName.Equals("fire_Joystick"))) { //开枪的摇杆
            // With axis (0.5, 0.5), the unit direction is (0.707, 0.707), which gives rotate
            // values of (0.424, 0.212) after rotate_nature_X and rotate_nature_Y. When aiming, the
            // direction is first scaled by 0.3, which gives about (0.127, 0.064).
            Vector2 vector_normal = this.normalize_direction(move.joystickAxis.x, move.joystickAxis.y);
            if (this.is_sniper_aiming) {
               vector_normal *= slowRate_for_aiming;
            }
            rotateJoyStickX = vector_normal.x * rotate_nature_X;
            rotateJoyStickY = vector_normal.y * rotate_nature_Y;
            isRotateJoyStick = true;
         }
         else if ((move.joystickName.Equals("rotate_Joystick"))) { //左右旋转
            // Only the horizontal axis is used, doubled by rotate_sensitivityX, so the end handler
            // clears only rotateJoyStickX.
            rotateJoyStickX = move.joystickAxis.x * rotate_sensitivityX;
            isRotateJoyStick = true;
         }
         else if ((move.joystickName.Equals("move_Joystick"))) {
            moveJoyStickX = move.joystickAxis.x * move_sense_X;
            moveJoyStickY = move.joystickAxis.y * move_sense_Y;
            isMoveJoyStick = true;
            this.moveJoyStick_X = move.joystickAxis.x;
            this.moveJoyStick_Y = move.joystickAxis.y;
            // The final values come from the unit direction, so the stick's distance from the
            // centre is ignored: axis (0.2, 0) and axis (1, 0) both give moveJoyStickX 0.7.
            Vector2 vector_normal = this.normalize_direction(move.joystickAxis.x, move.joystickAxis.y);
            moveJoyStickX = (vector_normal.x * move_sense_X);
            moveJoyStickY = (vector_normal.y * move_sense_Y);
            isMoveJoyStick = true;
         }
      }
   }
   
   public void Screen_left_onPress() { //相机左右两边
      // With the default rotate_speed of -0.5 and rotate_sensitivityX of 2, this gives -1, and the
      // right press gives +1.
      rotateJoyStickX = rotate_speed * rotate_sensitivityX;
      isRotateJoyStick = true;
   }
   
   public void Screen_right_onPress() { //相机左右两边
      rotateJoyStickX = rotate_speed * rotate_sensitivityX*-1;
      isRotateJoyStick = true;
   }
   
   public void Screen_onRelease() { //相机左右两边停止
      rotateJoyStickX = 0.0F;
      isRotateJoyStick = false;
   }

   /// <summary>
   /// cur_state 100 removes upward input and -100 removes downward input before normalising.
   /// Vector2.normalized returns zero for a zero vector, so pushing straight up in state 100 gives
   /// (0, 0).
   /// </summary>
   private Vector2 normalize_direction(float x, float y) {
      if (this.my_auto_rotate_lit != null) {
         if (this.my_auto_rotate_lit.cur_state == 100) {
            //10 bit 位限制为 0
            if (y > 0.0) {
               y = 0;
            }
         }
         else if (this.my_auto_rotate_lit.cur_state == -100){
            //01 bit 位限制为 0
            if(y < 0.0) {
               y = 0;
            }
         }
         else {
            //Do Nothing
         }
      }
      Vector2 v = new Vector2(x, y);
      Vector2 normal_v = v.normalized;
      return normal_v;
   }

   private Vector2 normalize_direction_old(float x, float y) {
      Vector2 v = new Vector2(x, y);
      Vector2 normal_v = v.normalized;
      return normal_v;
   }
   
   private void OnGUI() {
   }
}
