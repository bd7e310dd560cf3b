/*
 * Picks and plays a character's body animation each frame from the first-person controller's
 * stance and the shared joystick axes, cross-fading through either an Animator or the legacy
 * Animation component depending on isUserAnimator. LateUpdate first works out the stance. For a
 * non-AI player with is_can_do set, it then picks a clip and records its name in
 * animationSyncHelper, with a movement label in animationType. Each frame it also refreshes
 * animationForHands from whichever weapon list holds the selected weapon. A second group of public
 * handlers drives a third-person Animator through integer parameters and triggers: most set a
 * parameter and schedule a reset with Invoke so the value acts as a short pulse. Start must run
 * before LateUpdate because it fills the animator, network and controller references.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterAnimation : MonoBehaviour {
	
	/// <summary>
	/// Stance derived at the top of every LateUpdate and also read by ThirdPersonWeaponControl.
	/// </summary>
	public enum Action {Stand, Crouch, Prone}

	/// <summary>
	/// Taken from the root object in Start; its currentActiveWeapon is the object the third-person
	/// handlers show, hide and ask for a muzzle flash.
	/// </summary>
	PlayerNetworkController pnc;
	[HideInInspector]
	public string animationSyncHelper;
	[HideInInspector]
	public string animationForHands;
	[HideInInspector]
	public string activeWeapon;
	[HideInInspector]
	public string animationType;
	/// <summary>
	/// LateUpdate reads SelectedWeapon from this every frame, while Start calls
	/// ThirdPersonWeaponControl only when it is assigned.
	/// </summary>
	public WeaponManager weaponManager;
	[System.Serializable]
	public class animations{

		public AnimationClip jumpPose;
		
		public AnimationClip stayIdle;
		public AnimationClip crouchIdle;
		public AnimationClip proneIdle;
		
		public AnimationClip walkFront;
		public AnimationClip walkBack;
		public AnimationClip walkLeft;
		public AnimationClip walkRight;
		
		public AnimationClip runFront;
		
		
		public AnimationClip crouchFront;
		public AnimationClip crouchLeft;
		public AnimationClip crouchRight;
		public AnimationClip crouchBack;
		
		
		public AnimationClip proneFront;
		public AnimationClip proneLeft;
		public AnimationClip proneRight;
		public AnimationClip proneBack;

		public AnimationClip pistolIdle;
		public AnimationClip knifeIdle;
		public AnimationClip gunIdle;

		public AnimationClip knife_hit;

		#region thirdPerson animation

		public AnimationClip walk_Front;
		public AnimationClip walk_Back;
		public AnimationClip walk_Left;
		public AnimationClip walk_Right;
		public AnimationClip walk_FrontLeft;
		public AnimationClip walk_FrontRight;

		
		#endregion



	}

	/// <summary>
	/// Persists between frames; ThirdPersonWeaponControl reads the value set earlier in the same
	/// LateUpdate.
	/// </summary>
	Action action;
	/// <summary>
	/// Values arrive as plain ints through handle_Move_total's _val; the four diagonal values are
	/// also written straight into the walk_cg parameter.
	/// </summary>
	private	enum move_Dir
	{
		Stop=0,
		Right=1, 	Left=2,
		Front=3, 	Back=4,
		FrontLeft=5, FrontRight=6,
		BackLeft=7, BackRight=8
	};
	/// <summary>
	/// Values arrive as ints through _hands_num; handBomb has no branch in the fire or knife
	/// handlers, so it only selects "no idle" when stopped.
	/// </summary>
	private	enum hands_Type
	{
		One=1,
		Two=2,
		Knife=3,
		handBomb=4
	};
	public animations Animations;
	public Animator animator;

	FPScontroller fpsController;
	public AIPlayerControl aiPlayerControl;
	/// <summary>
	/// True routes body clips through the Animator; false routes them through the legacy Animation
	/// component, and only then does configureAnimations set wrap modes.
	/// </summary>
	public  bool isUserAnimator=true;
	/// <summary>
	/// Membership decides the hand idle; a weapon listed twice resolves in the order two-handed,
	/// then pistol, then knives and grenades.
	/// </summary>
	public  List<WeaponScript> twoHandedWeapons=new List<WeaponScript>();
	public  List<WeaponScript> pistols=new List<WeaponScript>();
	public  List<WeaponScript> knivesNades=new List<WeaponScript>();
	
	/// <summary>
	/// Gates all body clip selection in LateUpdate.
	/// </summary>
	bool is_can_do;
	// Use this for initialization
	void Start () {
		animator = GetComponent(typeof(Animator)) as Animator;

		// Both pnc and fpsController are looked up on the root object, so this component can sit
		// on a child of the player.
		pnc = transform.root.gameObject.GetComponent <PlayerNetworkController>();

		fpsController = transform.root.GetComponent<FPScontroller>();

		// Sets loop wrap modes before any clip is first cross-faded.
		configureAnimations();

		if (weaponManager) { ThirdPersonWeaponControl(); }
	}

	/// <summary>
	/// Cross-fades to runFront over 0.2 seconds through the Animator, whichever value
	/// isUserAnimator holds.
	/// </summary>
	void auto_to_Run()
	{
		if (!isUserAnimator)
		{
			animator.CrossFade(Animations.runFront.name,0.2f);
		}
		else
		{
			animator.CrossFade(Animations.runFront.name,0.2f);
		}
	}

	// Update is called once per frame
	void LateUpdate () {

		if (weaponManager.SelectedWeapon) {activeWeapon=weaponManager.SelectedWeapon.weaponName;}

		// Maps the two controller flags to one stance; when both are true the last check assigns
		// Crouch, so crouch beats prone.
		if (fpsController.crouch==false && fpsController.prone==false)
		{
			action = Action.Stand;
		}
		else
		{
			if (fpsController.crouch==true && fpsController.prone==false)
			{
				action = Action.Crouch;
			}
			if (fpsController.crouch==false && fpsController.prone==true)
			{
				action = Action.Prone;
			}
			if (fpsController.crouch==true && fpsController.prone==true)
			{
				action = Action.Crouch;
			}
		}



		// AI players are skipped here, so their body clips come from elsewhere.
		if (!aiPlayerControl.isAIPlayer && is_can_do)
		{
			if (action == Action.Stand)
			{
				// Airborne players get jumpPose regardless of walking or running.
				if (fpsController.grounded)
				{
					if (fpsController.Walking)
					{
						if (!fpsController.Running)
						{
							animationType="Walking";
							// Front needs Y above BASE_MOVE_DATA and X strictly inside plus or
							// minus BASE_MOVE_DATA. Left and right need Y above it too, so they
							// cover forward diagonals. For example, X at twice -BASE_MOVE_DATA
							// with Y at twice BASE_MOVE_DATA fails the front test on X and plays
							// walkLeft. A pure sideways push (Y inside the band) or a backward
							// diagonal matches no branch and leaves the current clip playing.
							if (JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX > - JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX < JoystickControl.BASE_MOVE_DATA)
							{
								if (!isUserAnimator)
								{
									animation.CrossFade(Animations.walkFront.name,0.2f);
								}
								else
								{
									animator.CrossFade(Animations.walkFront.name,0.2f);
								}
								// Stores the chosen name so other code can read which body clip is
								// active.
								animationSyncHelper=Animations.walkFront.name;
							}
							else if (JoystickControl.moveJoyStickX<-JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA)
							{
								if (!isUserAnimator)
								{
									animation.CrossFade(Animations.walkLeft.name,0.2f);
								}
								else
								{
									animator.CrossFade(Animations.walkLeft.name,0.2f);
								}
								animationSyncHelper=Animations.walkLeft.name;
							}
							else if (JoystickControl.moveJoyStickX>JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA)
							{
								if (!isUserAnimator)
								{
									animation.CrossFade(Animations.walkRight.name,0.2f);
								}
								else
								{
									animator.CrossFade(Animations.walkRight.name,0.2f);
								}
								animationSyncHelper=Animations.walkRight.name;
							}
							else if (JoystickControl.moveJoyStickY<-JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX > - JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX < JoystickControl.BASE_MOVE_DATA)
							{
								if (!isUserAnimator)
								{
									animation.CrossFade(Animations.walkBack.name,0.2f);
								}
								else
								{
									animator.CrossFade(Animations.walkBack.name,0.2f);
								}
								animationSyncHelper=Animations.walkBack.name;
							}
						}
						else
						{
							// Only forward running has a clip; any other direction while running
							// leaves the previous clip and name unchanged.
							animationType="Running";
							if (JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX > - JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX < JoystickControl.BASE_MOVE_DATA)
							{
								if (!isUserAnimator)
								{
									animation.CrossFade(Animations.runFront.name,0.2f);
								}
								else
								{
									animator.CrossFade(Animations.runFront.name,0.2f);
								}
								animationSyncHelper=Animations.runFront.name;
							}
						}
					}
					else
					{
						// Grounded but not walking falls back to the standing idle loop.
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.stayIdle.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.stayIdle.name,0.2f);
						}
						animationSyncHelper=Animations.stayIdle.name;
					}
				}
				else
				{
					if (!isUserAnimator)
					{
						animation.CrossFade(Animations.jumpPose.name,0.2f);
					}
					else
					{
						animator.CrossFade(Animations.jumpPose.name,0.2f);
					}
					animationSyncHelper=Animations.jumpPose.name;
				}
			}


			// Crouch does not test grounded, so a crouched player never gets jumpPose.
			if (action == Action.Crouch)
			{
				animationType="Crouch";
				// Uses the same four joystick regions as standing walk, with the same unmatched
				// cases.
				if (fpsController.Walking)
				{
					if(JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX > - JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX < JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.crouchFront.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.crouchFront.name,0.2f);
						}
						animationSyncHelper = Animations.crouchFront.name;
					}
					else if (JoystickControl.moveJoyStickX<-JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.crouchLeft.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.crouchLeft.name,0.2f);
						}
						animationSyncHelper=Animations.crouchLeft.name;
					}
					else if (JoystickControl.moveJoyStickX>JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.crouchRight.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.crouchRight.name,0.2f);
						}
						animationSyncHelper=Animations.crouchRight.name;
					}
					else if (JoystickControl.moveJoyStickY<-JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX > - JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX < JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.crouchBack.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.crouchBack.name,0.2f);
						}
						animationSyncHelper=Animations.crouchBack.name;
					}
				}
				else
				{
					if (!isUserAnimator)
					{
						animation.CrossFade(Animations.crouchIdle.name,0.2f);
					}
					else
					{
						animator.CrossFade(Animations.crouchIdle.name,0.2f);;
					}
					animationSyncHelper=Animations.crouchIdle.name;
				}
			}
			
			// Prone mirrors the crouch branch: walking picks a directional clip, otherwise
			// proneIdle.
			if (action == Action.Prone)
			{
				animationType="Prone";
				if (fpsController.Walking)
				{
					if(JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX > - JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX < JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.proneFront.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.proneFront.name,0.2f);;
						}
						animationSyncHelper=Animations.proneFront.name;
					}
					else if (JoystickControl.moveJoyStickX<-JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.proneLeft.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.proneLeft.name,0.2f);;
						}
						animationSyncHelper=Animations.proneLeft.name;
					}
					else if (JoystickControl.moveJoyStickX>JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickY>JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.proneRight.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.proneRight.name,0.2f);;
						}
						animationSyncHelper=Animations.proneRight.name;
					}
					else if (JoystickControl.moveJoyStickY<-JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX > - JoystickControl.BASE_MOVE_DATA && JoystickControl.moveJoyStickX < JoystickControl.BASE_MOVE_DATA)
					{
						if (!isUserAnimator)
						{
							animation.CrossFade(Animations.proneBack.name,0.2f);
						}
						else
						{
							animator.CrossFade(Animations.proneBack.name,0.2f);
						}
						animationSyncHelper=Animations.proneBack.name;
					}
				}
				else
				{
					if (!isUserAnimator)
					{
						animation.CrossFade(Animations.proneIdle.name,0.2f);
					}
					else
					{
						animator.CrossFade(Animations.proneIdle.name,0.2f);;
					}
					animationSyncHelper=Animations.proneIdle.name;
				}
			}
		}

		// Runs every frame, even when the body clip block above was skipped.
		ThirdPersonWeaponControl();
	}

	

	/// <summary>
	/// Chooses the hand idle clip name from the selected weapon's list membership. Prone overrides
	/// every weapon, and AI players are left untouched.
	/// </summary>
	void ThirdPersonWeaponControl()
	{
		if (!aiPlayerControl.isAIPlayer)
		{
			if (action != Action.Prone)
			{
				if (twoHandedWeapons.Contains(weaponManager.SelectedWeapon))
				{
					animationForHands=Animations.gunIdle.name;
				}
				else if (pistols.Contains(weaponManager.SelectedWeapon))
				{
					animationForHands=Animations.pistolIdle.name;
				}
				else if (knivesNades.Contains(weaponManager.SelectedWeapon))
				{
					animationForHands=Animations.knifeIdle.name;
				}
			}
			else
			{
				// A text marker, not a null reference, so readers must compare against the string
				// "Null".
				animationForHands="Null";
			}
		}
	}

	/// <summary>
	/// Sets the listed legacy clips to loop. Unassigned clips fail the Unity object truth test and
	/// are skipped. jumpPose, the weapon idles and knife_hit keep their default wrap mode.
	/// </summary>
	void configureAnimations()
	{
		// Set all animations to loop
		if (!isUserAnimator) {
			if (Animations.stayIdle) {
				// The indexer looks up the AnimationState by clip name, so the clip must already
				// be on this object's Animation component.
				animation [Animations.stayIdle.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.crouchIdle) {
				animation [Animations.crouchIdle.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.proneIdle) {
				animation [Animations.proneIdle.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.walkFront) {
				animation [Animations.walkFront.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.walkBack) {
				animation [Animations.walkBack.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.walkLeft) {
				animation [Animations.walkLeft.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.walkRight) {
				animation [Animations.walkRight.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.runFront) {
				animation [Animations.runFront.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.crouchFront) {
				animation [Animations.crouchFront.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.crouchLeft) {
				animation [Animations.crouchLeft.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.crouchRight) {
				animation [Animations.crouchRight.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.crouchBack) {
				animation [Animations.crouchBack.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.proneFront) {
				animation [Animations.proneFront.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.proneLeft) {
				animation [Animations.proneLeft.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.proneRight) {
				animation [Animations.proneRight.name].wrapMode = WrapMode.Loop;
			}
			if (Animations.proneBack) {
				animation [Animations.proneBack.name].wrapMode = WrapMode.Loop;
			}
		}

	}






#region thrd Person Weapon

	/// <summary>
	/// Shown by handle_Knife_hit and hidden by every walk and idle handler except the knife idle.
	/// </summary>
	public  GameObject knife_obj;
	public GameObject cur_Gun;

	/// <summary>
	/// Cross-fades straight to the knife_hit clip over 0.2 seconds and writes a line to the
	/// console.
	/// </summary>
	public void handle_knife_hit()
	{
		animator.CrossFade(Animations.knife_hit.name,0.2f);
		print ("handle_knife_hit 2222222111111");
	}

	#region third Person animation handle  1.0

	/// <summary>
	/// Dispatches a movement code to a walk handler. Stop instead uses _hands_num to pick an idle.
	/// For example, (3, 2) calls handle_walk_Front and ignores the hand count, while (0, 1) calls
	/// handle_walk_pist_Idle. Stop with handBomb or any unknown code does nothing.
	/// </summary>
	public void handle_Move_total(int _val,int _hands_num)
	{
		switch (_val) 
		{
		case (int)move_Dir.Right:
			handle_walk_Right();
			break;
			
		case (int)move_Dir.Left:
			handle_walk_Left();
			break;
			
		case (int)move_Dir.Front:
			handle_walk_Front();
			break;
			
		case (int)move_Dir.Back:
			handle_walk_Back();
			break;
			
		case (int)move_Dir.FrontLeft:
			hanlde__walk_FrontLeft();
			break;
			
		case (int)move_Dir.FrontRight:
			hanlde__walk_FrontRight();
			break;
			
		case (int)move_Dir.BackLeft:
			hanlde__walk_BackLeft();
			break;
			
		case (int)move_Dir.BackRight:
			hanlde__walk_BackRight();
			break;
			
		case (int)move_Dir.Stop:
		{ 
			switch (_hands_num) 
			{
			case (int)hands_Type.One:
				handle_walk_pist_Idle();
				break;
				
			case (int)hands_Type.Two:
				handle_walk_Idle();
				break;
				
			case (int)hands_Type.Knife:
				handle_walk_knife_Idle();
				break;
				
			case (int)hands_Type.handBomb:
				break;
				
			default:
				break;
			}
			
		}
			break;
			
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Hides the current weapon, shows the knife and pulses knf_in_State to 1. It then sets
	/// knf_out_State to 1 or 2 from the hand count; that value is never reset here and stays for
	/// the next hit.
	/// </summary>
	public void handle_Knife_hit(int _hands_num) 
	{
			pnc.currentActiveWeapon.SetActive(false);
			knife_obj.SetActive(true);
			animator.SetInteger("knf_in_State", 1);
			// Invoke finds the method by its name string, so renaming reset_knife_cg breaks the
			// reset silently; it fires on the first frame after 0.01 seconds.
			Invoke("reset_knife_cg", 0.01f);

			switch (_hands_num) 
			{
				case (int)hands_Type.One:
					animator.SetInteger("knf_out_State", 1);					
					break;

				case (int)hands_Type.Two:
					animator.SetInteger("knf_out_State", 2);					
					break;
				default:
					break;
			}
		
	}


	void reset_knife_cg()
	{
		animator.SetInteger("knf_in_State", 0);
	}

	/// <summary>
	/// Same pulse pattern as the knife hit but on the handbomb parameters, and it does not show
	/// knife_obj.
	/// </summary>
	public void handle_handbomb_throw(int _hands_num) 
	{
		pnc.currentActiveWeapon.SetActive(false);
			animator.SetInteger("handbomb_in_ST", 1);
			Invoke("reset_handbomb_cg", 0.01f);
			
			switch (_hands_num) {
			case (int)hands_Type.One:
					animator.SetInteger("handbomb_out_ST", 1);					
					break;
					
			case (int)hands_Type.Two:
					animator.SetInteger("handbomb_out_ST", 2);					
					break;
			default:
				break;

			}
			
		}
		


		void reset_handbomb_cg()
		{
			animator.SetInteger("handbomb_in_ST", 0);
		}
		#endregion

		#region thirdPerson animation  2.0
		
		/// <summary>
		/// Ignored while a throw or knife hit plays. Otherwise it fires the one- or two-hand
		/// trigger. Any other hand count sets no trigger but still shows the muzzle flash.
		/// </summary>
		public void handle_fire(int _hands_num) 
		{
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				return ;
			}
			
			
				switch (_hands_num) 
				{
				case (int)hands_Type.One:
					animator.SetTrigger("fire_1_trigger");
						break;
						
					case (int)hands_Type.Two:
					animator.SetTrigger("fire_2_trigger");
						break;
				default:
					break;
				}
				
				
				show_muzzleFlash();
		}


	/// <summary>
	/// Parameter-based form of handle_fire: it holds fire_cg at 1 or 2 for 0.2 seconds instead of
	/// using a trigger.
	/// </summary>
	public void handle_fire_old(int _hands_num) 
	{
		if (is_being_handbome_throw() || is_being_knife_hit()) {
			return ;
		}


		switch (_hands_num) 
		{
			case (int)hands_Type.One:
				animator.SetInteger("fire_cg", 1);					
				break;
				
				case (int)hands_Type.Two:
				animator.SetInteger("fire_cg", 2);					
				break;
				default:
				break;
		}


		Invoke("reset_fire_cg", 0.2f);

		show_muzzleFlash();
		
	}
	
	



	void reset_fire_cg()
	{
		animator.SetInteger("fire_cg", 0);
	}





	/// <summary>
	/// The four is_being checks read the current state of Animator layer 0 by name; during a
	/// transition that is still the source state.
	/// </summary>
	bool is_being_knife_hit()
	{
		AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
		bool is_named =currentBaseState.IsName("my_knife_hit");
		return is_named;
	}


	bool is_being_handbome_throw()
		{
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
		bool is_named =currentBaseState.IsName("my_handbomb_throw");
			return is_named;

		}

		bool is_being_fire_one_hand()
		{
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			bool is_named =currentBaseState.IsName("my_1_hands_fire");
			return is_named;
			
		}

		bool is_being_fire_two_hand()
		{
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			bool is_named =currentBaseState.IsName("my_2_hands_fire");
			return is_named;
			
		}


		/// <summary>
		/// Returns early when the Animator is already in my_walk_front, so repeated calls do not
		/// re-pulse. Walk requests are dropped while a throw, knife hit or fire state is playing.
		/// Otherwise it restores the gun, hides the knife and pulses walk_cg to 1.
		/// </summary>
		void handle_walk_Front()
		{
			
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			bool is_named =currentBaseState.IsName("my_walk_front");
			if (is_named) 
			{
				return ;
			}
			
			
			
			if (is_being_handbome_throw() || is_being_knife_hit()) {
				
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc != null && pnc.currentActiveWeapon != null) 
			{

				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", 1);
			Invoke("reset_walk_cg", 0.01f);
		}
		
		/// <summary>
		/// No already-in-state check here, so each accepted call re-pulses walk_cg with 2.
		/// </summary>
		void handle_walk_Back()
		{
			

			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc!=null&&pnc.currentActiveWeapon!=null) 
			{
				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", 2);
			Invoke("reset_walk_cg", 0.01f);
		}
		
		
		/// <summary>
		/// Pulses walk_cg with 3 after the same action-state checks.
		/// </summary>
		void handle_walk_Left()
		{
			
		
			
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc!=null&&pnc.currentActiveWeapon!=null) 
			{
				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", 3);
			Invoke("reset_walk_cg", 0.01f);
		}
		
		/// <summary>
		/// Pulses walk_cg with 4, which is not the move_Dir value for Right, so walk_cg codes and
		/// move_Dir codes differ for the four straight directions.
		/// </summary>
		void handle_walk_Right()
		{

			
			
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc!=null&&pnc.currentActiveWeapon!=null) {

				
				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", 4);
			Invoke("reset_walk_cg", 0.01f);
		}


		/// <summary>
		/// The diagonal handlers write their move_Dir value (5 to 8) into walk_cg, so the Animator
		/// transitions must use those numbers.
		/// </summary>
		void hanlde__walk_FrontLeft()
		{
			

			
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc!=null&&pnc.currentActiveWeapon!=null) 
			{
				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", (int)move_Dir.FrontLeft);
			Invoke("reset_walk_cg", 0.01f);
		}


		/// <summary>
		/// Pulses walk_cg with 6 after the same checks.
		/// </summary>
		void hanlde__walk_FrontRight()
		{
			
			
			
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc != null && pnc.currentActiveWeapon != null) 
			{

				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", (int)move_Dir.FrontRight);
			Invoke("reset_walk_cg", 0.01f);
		}


		/// <summary>
		/// Pulses walk_cg with 7 after the same checks.
		/// </summary>
		void hanlde__walk_BackLeft()
		{
			
	
		
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc!=null&&pnc.currentActiveWeapon!=null) 
			{

				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", (int)move_Dir.BackLeft);
			Invoke("reset_walk_cg", 0.01f);
		}
		

		/// <summary>
		/// Pulses walk_cg with 8 after the same checks.
		/// </summary>
		void hanlde__walk_BackRight()
		{
			
	
			
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}

		
			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc!=null&&pnc.currentActiveWeapon!=null) {
				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", (int)move_Dir.BackRight);
			Invoke("reset_walk_cg", 0.01f);
		}



		/// <summary>
		/// Two-handed idle: skips if my_walk_idle is already current, otherwise it restores the gun
		/// and pulses walk_cg with 11.
		/// </summary>
		void handle_walk_Idle()
		{
			
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			bool is_named =currentBaseState.IsName("my_walk_idle");
			
			if (is_named) {
				return ;
			}
			
			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				return ;
			}

			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc!=null&&pnc.currentActiveWeapon!=null) 
			{
				
				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", 11);
			Invoke("reset_walk_cg", 0.01f);
			
			
		}


		/// <summary>
		/// Pistol idle: skips if my_walk_pistol_idle is already current, otherwise it pulses
		/// walk_cg with 13.
		/// </summary>
		void handle_walk_pist_Idle()
		{


			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			bool is_named =currentBaseState.IsName("my_walk_pistol_idle");
			
			if (is_named) {
				return ;
			}

			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}
			
			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			if (pnc != null && pnc.currentActiveWeapon != null) 
			{
				
				pnc.currentActiveWeapon.SetActive(true);
				
			}
			
			knife_obj.SetActive(false);
			
			animator.SetInteger("walk_cg", 13);
			Invoke("reset_walk_cg", 0.01f);
			
			
		}


		/// <summary>
		/// Knife idle pulses walk_cg with 12 and leaves the visibility of the gun and knife as they
		/// are.
		/// </summary>
		void handle_walk_knife_Idle()
		{
			
			
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
			bool is_named =currentBaseState.IsName("my_walk_knife_idle");
			
			if (is_named) {
				return ;
			}

			if (is_being_handbome_throw() || is_being_knife_hit()) 
			{
				
				return ;
			}
			
			
			if (is_being_fire_one_hand() || is_being_fire_two_hand()) 
			{
				return ;
			}
			
			animator.SetInteger("walk_cg", 12);
			Invoke("reset_walk_cg", 0.01f);
			
			
		}

		/// <summary>
		/// Shared by every walk handler; each call queues its own reset, so two quick requests both
		/// end with walk_cg back at 0.
		/// </summary>
		void reset_walk_cg()
		{
			animator.SetInteger("walk_cg", 0);
		}

		#endregion

	/// <summary>
	/// Duration in seconds handed to start_MuzzleFlash.
	/// </summary>
	float time_delay=0.2f;
	/// <summary>
	/// Needs a MuzzleFlash_ctrl on the current weapon object; it does nothing when pnc or the
	/// weapon is missing.
	/// </summary>
	void show_muzzleFlash()
	{
		if (pnc!=null&&pnc.currentActiveWeapon!=null) 
		{
			pnc.currentActiveWeapon.GetComponent<MuzzleFlash_ctrl>().start_MuzzleFlash(time_delay);

		}
	}
#endregion
}
