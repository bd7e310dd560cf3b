/*
 * Moves a CharacterController along a ladder once Ladder has latched it. Each physics step moves
 * it along the climb vector by the joystick's forward axis and sideways by its side axis. It
 * unlatches on jump or when nothing lies in front. Latching sends OnLadder to the same GameObject,
 * and unlatching sends OffLadder with the last ladder movement.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class LadderPlayer : MonoBehaviour {

	private Ladder currentLadder;
	private bool latchedToLadder;
	private bool inLandingPad;
	private GameObject mainCamera;
	private CharacterController controller;
	private bool trigger;


	private Vector3 climbDirection = Vector3.zero;
	private Vector3 lateralMove = Vector3.zero;
	private Vector3 ladderMovement = Vector3.zero;

	public float climbSpeed = 6.0f;
	public float climbDownThreshold = -0.4f;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.main.gameObject;
		controller = GetComponent<CharacterController>();
	}
	
	public void LatchLadder(Ladder latchedLadder)
	{
		currentLadder = latchedLadder;
		latchedToLadder = true;
		climbDirection = currentLadder.ClimbDirection();



		gameObject.SendMessage("OnLadder");
		trigger = true;
	}

	void UnlatchLadder()
	{
		latchedToLadder = false;
		currentLadder = null;
		trigger = false;

		gameObject.SendMessage("OffLadder", ladderMovement);
	}

	void FixedUpdate()
	{
		if (!latchedToLadder)
		{
			return;
		}

		// The capsule check and a jump can each end the latch, and a jump also consumes the jump
		// flag; this is why latching is checked a second time below.
		if (trigger)
			RaycastCheck();
		if(BattleUIControl.isStartJump)
		{
			UnlatchLadder();
			BattleUIControl.isStartJump = false;
		}
		if (!latchedToLadder)
		{
			return;
		}

		Vector3 climbMovement = climbDirection.normalized;
		// The climb rate comes from the joystick's forward axis.
		climbMovement *= JoystickControl.moveJoyStickY;
        // Looking down past climbDownThreshold reverses the stick, so pushing forward then climbs
        // down.
        climbMovement *= (mainCamera.transform.forward.y > climbDownThreshold ? 1 : -1);

		if (inLandingPad)
		{
			lateralMove = new Vector3 (JoystickControl.moveJoyStickX, 0, JoystickControl.moveJoyStickY);
		}
		else
		{
			lateralMove = new Vector3 (JoystickControl.moveJoyStickX, 0, 0);
		}
        lateralMove = transform.TransformDirection(lateralMove);

		ladderMovement = climbMovement + lateralMove;     
		controller.Move(ladderMovement * climbSpeed * Time.deltaTime);

	}

	void RaycastCheck()
	{
		RaycastHit hit;

		Vector3 p1 = transform.position + controller.center + Vector3.up * (-controller.height*0.5f);
		Vector3 p2 = p1 + Vector3.up * controller.height;
		
		// The capsule spans the controller's height and probes one radius ahead; if it hits
		// nothing, the ladder counts as gone.
		if (!Physics.CapsuleCast(p1, p2, controller.radius, transform.forward, out hit, controller.radius))
		{
			UnlatchLadder();
		}
	}
	
}
