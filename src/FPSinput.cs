/*
 * Turns the move joystick into character motion each frame. LateUpdate reports a coarse direction
 * code to PlayerNetworkController at most once per check_delta_time, and gives FPScontroller a
 * shaped, rotated move vector plus run, jump and crouch flags. The can_check_move flag, reset
 * through Invoke, is the throttle shared by the stop branch and the moving branch.
 */
using UnityEngine;

public class FPSinput : MonoBehaviour
{
    enum move_Dir { 
        Stop = 0,
        Right , //1
        Left ,
        Front ,
        Back ,
        FrontLeft, //5
        FrontRight,
        BackLeft,
        BackRight,
    };

    //动态加载的位置
    //用于角色的模型转向
    public Transform tranf_ref_move;
    PlayerNetworkController pnc;
    int my_dir;

    float directionLength_txm;

    private FPScontroller motor;
    bool can_check_move = true;
    float check_delta_time = 0.2f;

    void Awake()
    {
        motor = GetComponent<FPScontroller>();
        pnc = transform.root.GetComponent<PlayerNetworkController>();      
    }

    
    /// <summary>
    /// Picks one of the nine move_Dir codes from the stick's angle. If one axis is under 0.26 of
    /// the other, the move counts as straight; otherwise the signs pick a diagonal. For x=0.1, y=1,
    /// x/y is 0.1, so the result is Front; for x=1, y=-1 both ratios are 1, so it is BackRight. A
    /// zero axis makes the ratios infinite and zero, so it still lands on a straight code.
    /// </summary>
    int handle_Move_Ani(float x, float y)
    {
        move_Dir result = move_Dir.Stop;
        float x_y = Mathf.Abs(x / y);
        float y_x = Mathf.Abs(y / x);

        if (x_y < 0.26f)
        {
            if (y > 0)
            {
                result = move_Dir.Front;
            }
            else
            {
                result = move_Dir.Back;
            }

        }
        else if (y_x < 0.26f)
        {
            if (x > 0)
            {
                result = move_Dir.Right;
            }
            else
            {
                result = move_Dir.Left;
            }
        }
        else if (x < 0 && y > 0)
        {
            result = move_Dir.FrontLeft;
        }
        else if (x > 0 && y > 0)
        {
            result = move_Dir.FrontRight;
        }
        else if (x < 0 && y < 0)
        {
            result = move_Dir.BackLeft;
        }
        else if (x > 0 && y < 0)
        {
            result = move_Dir.BackRight;
        }

        return (int)result;
    }

    void reset_can_check_move()
    {
        can_check_move = true;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        //  修改图动画的同时修改人物3d的模型转向
        //  这样的射击角度和人物2d图的战斗画面就一致了。
        Vector3 position = new Vector3(JoystickControl.moveJoyStickX, 0, JoystickControl.moveJoyStickY);


        // Stop goes through the same throttle, so a resting stick resends it every 0.2 seconds
        // rather than every frame.
        if (position == Vector3.zero && can_check_move)
        {
            can_check_move = false;
            Invoke("reset_can_check_move", check_delta_time);

            my_dir = (int)move_Dir.Stop;
            pnc.handle_Move_T(my_dir);
        }

        if (position != Vector3.zero)
        {
            if (can_check_move)
            {
                can_check_move = false;
                Invoke("reset_can_check_move", check_delta_time);

                my_dir = handle_Move_Ani(position.x, position.z);
                pnc.handle_Move_T(my_dir);
            }


            float magnitude = position.magnitude;
            directionLength_txm = magnitude;
            // Direction and strength are split so strength can be capped at 1 and squared; a
            // half-pushed stick (0.5) moves at 0.25, which gives finer control near the centre.
            position /= magnitude;


            magnitude = Mathf.Min(1, magnitude);
            magnitude *= magnitude;

            position *= magnitude;
        }

        // Rotating by tranf_ref_move makes the input follow that transform's facing instead of the
        // world axes.
        motor.inputMoveDirection = tranf_ref_move.rotation * position;

        if (JoystickControl.moveJoyStickY > JoystickControl.BASE_MOVE_DATA)
        {
            motor.inputRun = true;
        }

        motor.inputJump = BattleUIControl.isStartJump;
        motor.inputCrouch = BattleUIControl.isStartCrouch;

    }

    void OnGUI()
    {
    }

    void handle_test()
    {
        BattleUIControl.can_auto_fire = true;
        Invoke("reset_to_false", 0.15f);
    }

    void reset_to_false()
    {
        BattleUIControl.can_auto_fire  = false;
    }

}
