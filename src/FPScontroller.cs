/*
 * Moves a CharacterController each frame from input fields that other scripts set.
 * inputMoveDirection is scaled by walk or run speed, and a scripted jump arc is added on top. The
 * jump keeps its own velocity and start height rather than asking the controller whether it is
 * grounded.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class FPScontroller : MonoBehaviour {

	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputRun;
	public bool inputJump;
	public bool inputCrouch;

	public bool Walking;
	public bool Running;
	public bool grounded = true;
	public bool crouch;
	public bool prone;

	public float walkSpeed = 4f;
	public float runSpeed = 7f;
	public float jumpSpeed = 5f;
	public float gravity = 15f;

	private CharacterController controller;
	private bool onLadder;
	private float jumpVelocity;
	private float jumpStartY;

	void Start () {
		controller = GetComponent<CharacterController>();
	}

	void Update () {
		//inputRun 只在当帧有效
		bool run = inputRun;
		// inputRun is cleared every frame, even on a ladder, so a caller must set it again each
		// frame to keep running.
		inputRun = false;

		if (onLadder)
		{
			return;
		}

		crouch = inputCrouch;
		Walking = inputMoveDirection.magnitude > 0.01f;
		Running = Walking && run;

		Vector3 move = inputMoveDirection * (Running ? runSpeed : walkSpeed);

		if (grounded && inputJump)
		{
			grounded = false;
			jumpVelocity = jumpSpeed;
			jumpStartY = transform.position.y;
		}

		if (!grounded)
		{
			jumpVelocity -= gravity * Time.deltaTime;
			move.y = jumpVelocity;
			// Landing happens when the next step would reach the start height. With jumpSpeed 5
			// and gravity 15 the jump rises about 0.83 units and lasts about 0.67 s.
			if (transform.position.y + jumpVelocity * Time.deltaTime <= jumpStartY)
			{
				// Sets the vertical speed so that this frame's move ends exactly at jumpStartY.
				move.y = (jumpStartY - transform.position.y) / Time.deltaTime;
				grounded = true;
			}
		}

		controller.Move(move * Time.deltaTime);
	}

	void OnLadder()
	{
		onLadder = true;
		// Marking grounded stops any jump in progress, so none resumes after leaving the ladder.
		grounded = true;
	}

	void OffLadder(Vector3 ladderMovement)
	{
		onLadder = false;
	}
}
