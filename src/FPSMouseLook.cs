/*
 * Turns this transform from the look stick and, in pitch-only mode, adds a soft aim assist and an
 * auto-fire check. Each frame that is not paused, update_joystick first applies yaw and pitch by
 * mode and then recomputes the shared sensitivity from the selected weapon's aim state. Next,
 * auto_check__half_Chase looks for an enemy that the forward ray already crosses and eases the
 * view toward it while the sticks are idle. Last, auto_check_is_on_enemy raycasts forward and sets
 * BattleUIControl.can_auto_fire. JoystickControl.rotate_state is shared state: 2 marks an active
 * chase and 1 the idle state. Enemies are told apart by comparing the Photon "TeamID" custom
 * property with PlayerNetworkController.playerTeamID.
 */
using UnityEngine;
using System.Collections;

public class FPSMouseLook : MonoBehaviour
{
    /// <summary>
    /// MouseXAndY sets yaw and pitch as absolute euler angles. MouseX only yaws, by relative
    /// rotation. MouseY only pitches, and it is the only mode that runs the chase and auto-fire
    /// checks.
    /// </summary>
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }

    public RotationAxes axes = RotationAxes.MouseXAndY;

    /// <summary>
    /// Used when the selected weapon is not aimed; aimSensitivity is used when it is. Either one is
    /// multiplied by SetupUIControl.controlFactorValue before use.
    /// </summary>
    public float sensitivity = 4f;
    public float aimSensitivity = 2f;
    /// <summary>
    /// Pitch limits in degrees for rotationY. rotationY is applied negated as the X euler angle, so
    /// positive values look up.
    /// </summary>
    public float minimumY = -80f;
    public float maximumY = 80f;

    /// <summary>
    /// Accumulated pitch in degrees. Stick input and Recoil both add to it, and it is clamped to
    /// [minimumY, maximumY].
    /// </summary>
    private float rotationY = 0f;

    private WeaponManager weapManager;
    private WeaponScript weapScript;

    [HideInInspector]
    public static float sensitivityX = 15F;
    [HideInInspector]
    public static float sensitivityY = 15F;
    [HideInInspector]
    public float currentSensitivity;


    /// <summary>
    /// Chase easing rate. It is scaled by 0.4 in the Slerp, giving a factor of 2 per second.
    /// </summary>
    private float autoAimSpeed = 5f;

    /// <summary>
    /// Assigned outside this code and not read by any method shown here.
    /// </summary>
    public Transform lookObj;

    public bool isNeedRotateToTarget;

    Quaternion targetRotate;

    int autoAimTargetID = 0;

    public static Vector3 lastRoatation = Vector3.zero;

    private Vector2 camRotation = Vector2.zero;
    private Vector2 rotationSpeed = new Vector2(12, 12);
    private  float minimumX = -360;
    private  float maximumX = 360;
   
    
    private float rotationX = 0F;

    /// <summary>
    /// Added to an enemy's position so the chase aims 1.3 units above the target's pivot.
    /// </summary>
    private Vector3 up_target_offset = new Vector3(0f, 1.3f, 0f);

    public int test_type = 1;

	// Use this for initialization
	void Awake ()
    {
        // Searching from the root lets the weapon manager sit anywhere in the rig. update_joystick
        // dereferences weapManager every frame, so it must be found here.
        weapManager = transform.root.GetComponentInChildren<WeaponManager>();
	}
    void Start()
    {
        // A pitch instance starts the shared rotate state at 1, the same value written back
        // whenever a chase ends.
        if (axes == RotationAxes.MouseY)
        {
            JoystickControl.rotate_state = 1;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // At time scales below 0.01 nothing updates, and can_auto_fire keeps the last value it was
        // given.
        if (Time.timeScale <0.01f)
        {
            return;
        }
        // The look stick turns the view first. Half-chase runs next, and auto-fire then tests the
        // crosshair ray against the rotation this frame has just produced.
        update_joystick();
        auto_check__half_Chase();
        auto_check_is_on_enemy();
	}

    public static bool is_NeedRotateToTarget_02;
    /// <summary>
    /// Optional. enable_move does nothing while it is null.
    /// </summary>
    public chase_ctrl chase_ctrl_01;
    public bool is_chase = false;
    /// <summary>
    /// Takes effect on the next update_joystick, where the value is still clamped. In MouseXAndY
    /// mode, a rotationY of 78 plus an amount of 5 ends at the maximum of 80.
    /// </summary>
    public void Recoil(float amount)
    {
        rotationY += amount;
    }

    bool do_once_for_chase = false;
    Vector3 enemyTran_posi;
    void update_joystick()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            // Yaw is read back from the current angles and advanced, while pitch is rebuilt from
            // rotationY and roll is forced to 0. Example: rotationY 70 with a Y stick of 1 and
            // sensitivity 15 gives 85, clamped to 80, so the X euler angle becomes -80.
            float roatateY = transform.localEulerAngles.y + JoystickControl.rotateJoyStickX * sensitivityX;


                rotationY += JoystickControl.rotateJoyStickY * sensitivityY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                transform.localEulerAngles = new Vector3(-rotationY, roatateY, 0);

        }
        else if (axes == RotationAxes.MouseX)
        {

            // Relative turn about the local Y axis. Pitch and roll are left as they are.
            transform.Rotate(0, JoystickControl.rotateJoyStickX * sensitivityX, 0);

            print("22222222");
        }
        else
        {
           
                  // Rotates only by the change that survives the clamp. Example: from 78, a stick
                  // of 0.5 at sensitivity 8 gives 82, clamped to 80, so the rotation is 78 - 80 =
                  // -2 degrees about X.
                  float lastRotationY = rotationY;
                  rotationY += JoystickControl.rotateJoyStickY * sensitivityY;
                  print("444444");
                  rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
             
               // Turns by the clamped change, so the pitch stays within [minimumY, maximumY].
               transform.Rotate(lastRotationY - rotationY, 0, 0);
                
           
           
        }
        //--------------

        if (weapManager.SelectedWeapon)
        {
            // The selected weapon's script is taken each frame, so a switch takes its aim.
            weapScript = weapManager.SelectedWeapon.GetComponent<WeaponScript>();
        }
        else
        {
            weapScript = null;
        }

        // Computed after the rotation above, so the new sensitivity only affects the next frame's
        // input.
        if (weapScript && weapScript.aimed)
        {
            // Example: aimSensitivity 2 with a control factor of 0.5 gives 1 for both axes.
            currentSensitivity = aimSensitivity * SetupUIControl.controlFactorValue;
        }
        else
        {
            currentSensitivity = sensitivity * SetupUIControl.controlFactorValue;
        }

        //mouseSensitivity tweak
        sensitivityX = currentSensitivity;
        sensitivityY = currentSensitivity;





    }

    /// <summary>
    /// Runs only in pitch mode and writes the global flag on every such frame, so the flag always
    /// reflects the current view.
    /// </summary>
    private void auto_check_is_on_enemy()
    {
        if (axes != RotationAxes.MouseY)
        {
            return;
        }

        if (is_on_enemy())
        {
            BattleUIControl.can_auto_fire = true;
          
        }
        else
        {
            BattleUIControl.can_auto_fire = false;
        }

    }

    private bool is_on_enemy()
    {
        // The ray starts at this transform and follows its forward axis, which makes it the
        // crosshair line.
        Vector3 from_pos = transform.position;
        Vector3 next_v = transform.TransformDirection(Vector3.forward);

        float maxDistance = 10000f;

        // A mask of 1 restricts the raycast to layer 0 only.
        mask = 1;


        RaycastHit hit;
        // Physics.Raycast reports only the nearest hit. Any collider on layer 0 that stands in
        // front of a player blocks the result.
        if (Physics.Raycast(from_pos, next_v, out hit, maxDistance, mask))
        {
            // The root is tested so that hitting any child collider of a player still counts.
            Transform hitTranf = hit.transform.root;
            //tag  Remote
            if (hitTranf.tag.Equals("Remote"))
            {
                //emery
                if (is_emery_transf(hitTranf))
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        return false;

    }
    bool is_emery_transf(Transform _tranf_enemy)
    {
        // Unboxing throws if the property is missing or not stored as a byte. The hit root must
        // also carry a PlayerNetworkController.
        byte my_TeamID = (byte)PhotonNetwork.player.customProperties["TeamID"];
        byte target_TeamID = 1;
        GameObject gameObj = _tranf_enemy.gameObject;
        target_TeamID = gameObj.GetComponent<PlayerNetworkController>().playerTeamID;
        
        if (target_TeamID == my_TeamID)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Collects "Remote"-tagged objects that are on screen horizontally, on the other team and not
    /// behind "Metal". It first returns any candidate whose look ray reaches this root. Otherwise
    /// it returns the nearest candidate and stores its list index in autoAimTargetID. It returns
    /// null when no candidate is found.
    /// </summary>
    private Transform getNearTargetEnemy()
    {
        GameObject[] objReomotePlayer = GameObject.FindGameObjectsWithTag("Remote");
        bool isHaveTarget = false;
        ArrayList getObjReomotePlayer = new ArrayList();

        byte my_TeamID = (byte)PhotonNetwork.player.customProperties["TeamID"];
        byte target_TeamID = 1;


        for (int i = 0; i < objReomotePlayer.Length; i++)
        {
            if (!objReomotePlayer[i].transform.Equals(transform))
            {
                if (isTargetInMyView(objReomotePlayer[i].transform))
                {
                    target_TeamID = objReomotePlayer[i].GetComponent<PlayerNetworkController>().playerTeamID;
                    ;
                    if (target_TeamID == my_TeamID)
                    {
                        continue;
                    }

                    // Every candidate must carry an AIPlayerControl with a lookObj, because the
                    // cover test dereferences both.
                    if (is_blindage_between(transform, objReomotePlayer[i].transform))
                    {
                        continue;
                    }
                    getObjReomotePlayer.Add(objReomotePlayer[i].transform);
                    isHaveTarget = true;
                }

            }
        }

        Transform target = null;
        if (isHaveTarget)
        {
            if (getObjReomotePlayer.Count > 0)
            {
                Transform temp;
                //check for lock_ing player-----start

                for (int i = 0; i < getObjReomotePlayer.Count; i++)
                {
                    temp = (Transform)getObjReomotePlayer[i];
                    // A target that is aiming at this player wins over a closer one.
                    if (is_lock_myself(temp,transform.root))
                    {
                        target = temp;
                        return target;
                    }
                }
                //check for lock_ing player-----end
                temp = (Transform)getObjReomotePlayer[0];

                target = temp;
                autoAimTargetID = 0;

                // Nearest search with a strict less-than, so ties keep the earlier entry. Example:
                // distances 12, 7 and 9 select index 1.
                float tempDis = Vector3.Distance(transform.position, target.position);
                for (int i = 1; i < getObjReomotePlayer.Count; i++)
                {
                    temp = (Transform)getObjReomotePlayer[i];
                    if (Vector3.Distance(transform.position, temp.position) < tempDis)
                    {
                        tempDis = Vector3.Distance(transform.position, temp.position);
                        target = temp;
                        autoAimTargetID = i;
                    }
                }
            }
        }
        else
        {

        }
        return target;

    }

    /// <summary>
    /// Same ranking without the team, cover or aiming checks. When nothing is on screen, it falls
    /// back to the nearest "Remote" object anywhere, indexed in the tag-search array.
    /// </summary>
    private Transform getNearTargetEnemy_old()
    {
        GameObject[] objReomotePlayer = GameObject.FindGameObjectsWithTag("Remote");
        bool isHaveTarget = false;
        ArrayList getObjReomotePlayer = new ArrayList();

        for (int i = 0; i < objReomotePlayer.Length; i++)
        {
            if (!objReomotePlayer[i].transform.Equals(transform))
            {
                if (isTargetInMyView(objReomotePlayer[i].transform))
                {
                    getObjReomotePlayer.Add(objReomotePlayer[i].transform);
                    isHaveTarget = true;
                }

            }
        }

        Transform target = null;
        if (isHaveTarget)
        {
            if (getObjReomotePlayer.Count > 0)
            {
                Transform temp = (Transform)getObjReomotePlayer[0];
                target = temp;
                autoAimTargetID = 0;

                float tempDis = Vector3.Distance(transform.position, temp.position);
                for (int i = 1; i < getObjReomotePlayer.Count; i++)
                {
                    temp = (Transform)getObjReomotePlayer[i];
                    if (Vector3.Distance(transform.position, temp.position) < tempDis)
                    {
                        tempDis = Vector3.Distance(transform.position, temp.position);
                        target = temp;
                        autoAimTargetID = i;
                    }
                }
            }
        }
        else if (objReomotePlayer.Length > 0)
        {
            Transform temp = objReomotePlayer[0].transform;
            target = temp;
            autoAimTargetID = 0;

            float tempDis = Vector3.Distance(transform.position, temp.position);
            for (int i = 1; i < objReomotePlayer.Length; i++)
            {
                temp = objReomotePlayer[i].transform;
                if (Vector3.Distance(transform.position, temp.position) < tempDis)
                {
                    tempDis = Vector3.Distance(transform.position, temp.position);
                    target = temp;
                    autoAimTargetID = i;
                }
            }
        }
        else
        {
            target = null;
        }
        return target;
    }

    // Returns true if targetTran is horizontally within my camera view
    private bool isTargetInMyView(Transform targetTran)
    {
        // Projects through the main camera, not this transform. Only x is tested: with a width of
        // 1280, x = 640 passes and x = -5 fails, and y and depth are ignored.
        Vector3 point = Camera.mainCamera.WorldToScreenPoint(targetTran.position);
        if (point.x > 0 && point.x <= Screen.width)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true if a metal obstacle lies between tranf_new_01 and the look object of tranf_new_02.
    /// </summary>
    private bool is_blindage_between(Transform tranf_new_01, Transform tranf_new_02)
    {
        // The ray ends at the target's look object rather than its pivot, so the test is about a
        // clear line to its head point.
        AIPlayerControl new_02_aiCtrl = tranf_new_02.gameObject.GetComponent<AIPlayerControl>();
        GameObject lookObj = new_02_aiCtrl.lookObj;
        Transform tranf_compare = lookObj.transform;
       


       

        bool isBlindageBetween_02 = is_blindage_between_C_01(tranf_new_01, tranf_compare);

        return isBlindageBetween_02;

    }
    /// <summary>
    /// Returns true if a collider tagged "Metal" lies between the two transforms.
    /// </summary>
    private bool is_blindage_between_C_01(Transform tranf_01, Transform tranf_02)
    {
        bool isBlindageBetween = false;
        
        Vector3 pos_01 = tranf_01.position;
        Vector3 pos_02 = tranf_02.position;
        
        Vector3 next_v = pos_02 - pos_01;
        float dis_01_02 = Vector3.Distance(pos_01, pos_02);
        // RaycastAll returns every collider within the distance in no set order, so a "Metal" tag
        // anywhere on the segment counts. The direction vector does not need to be normalized.
        RaycastHit[] hits = Physics.RaycastAll(pos_01, next_v, dis_01_02);

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.tag.Equals("Metal"))
            {
                isBlindageBetween = true;
                return isBlindageBetween;
                
            }

        }
        return isBlindageBetween;
    }
    /// <summary>
    /// Casts from the first transform's look object along its forward axis. It returns true if any
    /// hit collider's root is the second transform. The ray reaches 1.5 times the gap, so a gap of
    /// 20 casts 30 units.
    /// </summary>
    bool is_lock_myself(Transform trans_from_01, Transform tranf_02)
    {
        bool isLockMyself = false;
        AIPlayerControl from_ai_ctrl = trans_from_01.gameObject.GetComponent<AIPlayerControl>();
        GameObject lookObj = from_ai_ctrl.lookObj;
        Transform tranf_lookObj = lookObj.transform;

        Vector3 tranf_from_pos = tranf_lookObj.position;
        Vector3 tranf_02_pos = tranf_02.position;

        Vector3 next_v = tranf_lookObj.TransformDirection(Vector3.forward);
        float dis_01_02 = Vector3.Distance(tranf_from_pos, tranf_02_pos);
        dis_01_02 *= 1.5f;

        RaycastHit[] hits = Physics.RaycastAll(tranf_from_pos, next_v, dis_01_02);

        for (int i = 0; i < hits.Length; i++)
        {
            if ((hits[i].collider.transform.root == tranf_02))
            {
                isLockMyself = true;
                return isLockMyself;

            }

        }
        return isLockMyself;
    }

    /// <summary>
    /// True when this view's forward ray, at 1.5 times the distance to the target, crosses the
    /// target's tranf_Compare or tranf_Comp_small. The collider must sit on exactly those
    /// transforms, because no parent is checked.
    /// </summary>
    bool can_halfChase(Transform tranf_from_01, Transform tranf_02)
    {
        bool can_halfChase = false;
        AIPlayerControl new_02_aiCtrl = tranf_02.gameObject.GetComponent<AIPlayerControl>();
        Transform tranf_compare = new_02_aiCtrl.tranf_Compare;
        Transform tranf_Comp_small = new_02_aiCtrl.tranf_Comp_small;
        Vector3 tranf_from_pos = tranf_from_01.position;
        Vector3 tranf_02_pos = tranf_02.position;

        Vector3 next_v = tranf_from_01.TransformDirection(Vector3.forward);
        float dis_01_02 = Vector3.Distance(tranf_from_pos, tranf_02_pos);
        dis_01_02 *= 1.5f;

        RaycastHit[] hits = Physics.RaycastAll(tranf_from_pos, next_v, dis_01_02);

        for (int i = 0; i < hits.Length; i++)
        {
            if ((hits[i].collider.transform == tranf_compare))
            {
                can_halfChase = true;
                return can_halfChase;

            }
            if ((hits[i].collider.transform == tranf_Comp_small))
            {
                can_halfChase = true;
                return can_halfChase;

            }

        }
        return can_halfChase;
    }

    /// <summary>
    /// Same test against tranf_Compare alone.
    /// </summary>
    bool can_halfChase_old(Transform tranf_from_01, Transform tranf_02)
    {
        bool can_halfChase = false;
        AIPlayerControl new_02_aiCtrl = tranf_02.gameObject.GetComponent<AIPlayerControl>();
        Transform tranf_compare = new_02_aiCtrl.tranf_Compare;

        Vector3 tranf_from_pos = tranf_from_01.position;
        Vector3 tranf_02_pos = tranf_02.position;

        Vector3 next_v = tranf_from_01.TransformDirection(Vector3.forward);
        float dis_01_02 = Vector3.Distance(tranf_from_pos, tranf_02_pos);
        dis_01_02 *= 1.5f;

        RaycastHit[] hits = Physics.RaycastAll(tranf_from_pos, next_v, dis_01_02);

        for (int i = 0; i < hits.Length; i++)
        {
            if ((hits[i].collider.transform == tranf_compare))
            {
                can_halfChase = true;
                return can_halfChase;

            }

        }
        return can_halfChase;
    }
    /// <summary>
    /// The inverse of can_halfChase with cover added. It is true when "Metal" lies between, or when
    /// the forward ray misses both compare transforms.
    /// </summary>
    bool is_out_halfChase(Transform tranf_from_01, Transform tranf_02)
    {
        bool is_out_halfChase = true;
       

        if (is_blindage_between(tranf_from_01, tranf_02))
        {
             is_out_halfChase = true;
             return is_out_halfChase;
        }

        AIPlayerControl new_02_aiCtrl = tranf_02.gameObject.GetComponent<AIPlayerControl>();
        Transform tranf_compare = new_02_aiCtrl.tranf_Compare;
        Transform tranf_Comp_small = new_02_aiCtrl.tranf_Comp_small;
        Vector3 tranf_from_pos = tranf_from_01.position;
        Vector3 tranf_02_pos = tranf_02.position;

        Vector3 next_v = tranf_from_01.TransformDirection(Vector3.forward);
        float dis_01_02 = Vector3.Distance(tranf_from_pos, tranf_02_pos);
        dis_01_02 *= 1.5f;

        RaycastHit[] hits = Physics.RaycastAll(tranf_from_pos, next_v, dis_01_02);

        for (int i = 0; i < hits.Length; i++)
        {
            if ((hits[i].collider.transform == tranf_compare))
            {
                is_out_halfChase = false;
                return is_out_halfChase;

            }
            if ((hits[i].collider.transform == tranf_Comp_small))
            {
                is_out_halfChase = false;
                return is_out_halfChase;

            }

        }
        return is_out_halfChase;
    }
    /// <summary>
    /// Inverse of can_halfChase_old, without the cover test.
    /// </summary>
    bool is_out_halfChase_old(Transform tranf_from_01, Transform tranf_02)
    {
        bool is_out_halfChase = true;
        AIPlayerControl new_02_aiCtrl = tranf_02.gameObject.GetComponent<AIPlayerControl>();
        Transform tranf_compare = new_02_aiCtrl.tranf_Compare;
       

        Vector3 tranf_from_pos = tranf_from_01.position;
        Vector3 tranf_02_pos = tranf_02.position;

        Vector3 next_v = tranf_from_01.TransformDirection(Vector3.forward);
        float dis_01_02 = Vector3.Distance(tranf_from_pos, tranf_02_pos);
        dis_01_02 *= 1.5f;

        RaycastHit[] hits = Physics.RaycastAll(tranf_from_pos, next_v, dis_01_02);

        for (int i = 0; i < hits.Length; i++)
        {
            if ((hits[i].collider.transform == tranf_compare))
            {
                is_out_halfChase = false;
                return is_out_halfChase;

            }
            

        }
        return is_out_halfChase;
    }
    /// <summary>
    /// Called through Invoke by name, so renaming it silently stops the delayed calls.
    /// </summary>
    void enable_move()
    {
        if (chase_ctrl_01 == null)
        {
            return;
        }
        chase_ctrl_01.enable_move();
    }
    //v1.1---ui rotate
#region ------------only_for_fireButton-auto_aim------


    public void start_RotateToTarget()
    {
        // Only sets the request flag that auto_show_target reads.
        isNeedRotateToTarget = true;

    }
    void OnGUI()
    {
       
    }
    public bool isNeedRotateToTarget_halfChase = false;

    Transform current_chase_enemyTran;
    public  bool is_being_half_chased = false;
    
    /// <summary>
    /// Runs only in pitch mode. While no chase is active, it searches every frame. A hit aims
    /// targetRotate 1.3 units above the enemy and sets rotate_state to 2. A miss schedules
    /// enable_move, again on each such frame.
    /// </summary>
    void auto_check__half_Chase()
    {
        if (axes != RotationAxes.MouseY)
        {
            return;
        }
        //------------------------------------------
        if (!is_being_half_chased)
        {
            Transform tranf_enemy = get__half_Chase_TargetEnemy();
            if (tranf_enemy != null)
            {
                Vector3 targetSpot = tranf_enemy.position + up_target_offset;
                targetRotate = Quaternion.LookRotation(targetSpot - transform.position);
                isNeedRotateToTarget_halfChase = true;
                current_chase_enemyTran = tranf_enemy;
                is_being_half_chased = true;
                JoystickControl.rotate_state = 2;
        
            }

            if (tranf_enemy == null)
            {
             

               Invoke("enable_move", 0.01f);

            }
        }

        //------------------------------
        auto_check_halfChase_State();
        //--------------------------

        if (isNeedRotateToTarget_halfChase)
        {
            // Any nonzero look or move input only re-aims targetRotate at the enemy's current
            // spot. The view eases toward it only while both sticks rest.
            if (JoystickControl.rotateJoyStickX > 0 || JoystickControl.rotateJoyStickY > 0 ||
                    JoystickControl.rotateJoyStickX < 0 || JoystickControl.rotateJoyStickY < 0)
            {
                if (current_chase_enemyTran != null)
                {
                    Vector3 targetSpot = current_chase_enemyTran.position + up_target_offset;
                    targetRotate = Quaternion.LookRotation(targetSpot - transform.position);
                }

            }
            else if (JoystickControl.moveJoyStickX > 0 || JoystickControl.moveJoyStickY > 0 ||
                JoystickControl.moveJoyStickX < 0 || JoystickControl.moveJoyStickY < 0)
            {
                if (current_chase_enemyTran != null)
                {
                    Vector3 targetSpot = current_chase_enemyTran.position + up_target_offset;
                    targetRotate = Quaternion.LookRotation(targetSpot - transform.position);
                }

            }
            else
            {
                // Eases a fraction of the remaining angle each frame. At 60 fps, t = 0.0167 × 5 ×
                // 0.4 ≈ 0.033, so about 3.3 percent is covered per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation,
                   targetRotate, Time.deltaTime * autoAimSpeed * 0.4f);
            }


            // Quaternion.Angle is in degrees. Once the view is within 0.15 degrees, easing stops,
            // but is_being_half_chased stays true until the reset 0.5 seconds later. This keeps a
            // new search from starting at once.
            if (Quaternion.Angle(transform.rotation, targetRotate) <= 0.15f)
            {
                isNeedRotateToTarget_halfChase = false;
                
                Invoke("enable_move", 0.1f);
                Invoke("auto_repeat_reset_half_chased", time_for_repeat_reset_halfChase);
                
              



            }
        }

    }
    /// <summary>
    /// The flag check is needed because auto_check_halfChase_State may have ended the chase before
    /// this delayed call arrives.
    /// </summary>
    void auto_repeat_reset_half_chased()
    {
        if (is_being_half_chased)
        {
            is_being_half_chased = false;
            isNeedRotateToTarget_halfChase = false;

            JoystickControl.rotate_state = 1;
        }
    }
    float time_for_repeat_reset_halfChase = 0.5f;
    /// <summary>
    /// halfChase_1.when being half chase is ok ;2. current_chase_enemyTran  is null;
    /// 3. is_out_halfChase this check  may have a issue for target move a little 
    /// </summary>
    void auto_check_halfChase_State()
    {
        // Ends the chase when the enemy object is destroyed (Unity's null) or when
        // is_out_halfChase reports cover or a missed forward ray. In both cases rotate_state goes
        // back to 1.
        if (is_being_half_chased )
        {
            if (current_chase_enemyTran == null)
            {
                is_being_half_chased = false;
                isNeedRotateToTarget_halfChase = false;

                JoystickControl.rotate_state = 1;
                return;

            }
            if (current_chase_enemyTran != null && is_out_halfChase(transform, current_chase_enemyTran))
            {
                is_being_half_chased = false;
                isNeedRotateToTarget_halfChase = false;

                JoystickControl.rotate_state = 1;
                current_chase_enemyTran = null;
                return;
            }
        }
        
    }

    /// <summary>
    /// Filters candidates like getNearTargetEnemy, with no ranking by distance. It returns the
    /// first candidate, in tag-search order, whose compare transforms already lie on this forward
    /// ray, or null. A chase therefore starts only when the crosshair already crosses a target.
    /// </summary>
    Transform get__half_Chase_TargetEnemy()
    {
        GameObject[] objReomotePlayer = GameObject.FindGameObjectsWithTag("Remote");
        bool isHaveTarget = false;
        ArrayList getObjReomotePlayer = new ArrayList();
        byte my_TeamID = (byte)PhotonNetwork.player.customProperties["TeamID"];
        byte target_TeamID = 1;

        for (int i = 0; i < objReomotePlayer.Length; i++)
        {
            if (!objReomotePlayer[i].transform.Equals(transform))
            {
                if (isTargetInMyView(objReomotePlayer[i].transform))
                {
                    target_TeamID = objReomotePlayer[i].GetComponent<PlayerNetworkController>().playerTeamID;
                    ;
                    if (target_TeamID == my_TeamID)
                    {
                        continue;
                    }

                  


                    if (is_blindage_between(transform, objReomotePlayer[i].transform))
                    {
                        continue;
                    }
                    getObjReomotePlayer.Add(objReomotePlayer[i].transform);
                    isHaveTarget = true;
                }

            }
        }
        Transform target = null;
        if (isHaveTarget)
        {
            if (getObjReomotePlayer.Count > 0)
            {
                Transform temp;

                for (int i = 0; i < getObjReomotePlayer.Count; i++)
                {
                    temp = (Transform)getObjReomotePlayer[i];
                    if (can_halfChase(transform, temp))
                    {
                        target = temp;
                        return target;
                    }

                }
              
            }
        }
        else
        {
        }
        return target;
    }
#endregion

    //------------------auto_show_target
    public Camera camera_main;
    public  WeaponCrosshair wp_crosshair;
    /// <summary>
    /// Projects enemyTran_posi to the screen and flips y into GUI coordinates, which start at the
    /// top. With a height of 720, y = 200 becomes 520. It returns early without a camera or a
    /// rotate request.
    /// </summary>
    void auto_show_target()
    {
        
        if (camera_main == null)
        {
            return;
        }
        if (!isNeedRotateToTarget)
        {
            return;
        }
        Vector3 pos_2d = camera_main.WorldToScreenPoint(enemyTran_posi);
        pos_2d = new Vector3(pos_2d.x, Screen.height - pos_2d.y, pos_2d.z);

        wp_crosshair.handle_auto_crosshair(pos_2d);
    }
    /// <summary>
    /// is_on_enemy reassigns this before each raycast. LayerMask converts to the int mask that
    /// Physics.Raycast expects.
    /// </summary>
    private LayerMask mask;
}
