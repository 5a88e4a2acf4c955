/*
 * Moves a CharacterController from the cross-platform axes. Vertical input pushes along the facing
 * direction, horizontal input turns the object at 100 degrees per second per unit, and the body
 * child eases to face forward or backward. The animator is triggered only when the state switches
 * between stand and walk.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour {
	public enum PlayerState
	{
		stand,
		walk
	}

	public Animator animator;
	CharacterController controller;
	public Transform body;
	public PlayerState state;
	public float forwardVelocity;
	public float speed = 6.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;

	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		float v = CrossPlatformInputManager.GetAxis("Vertical");
		float h = CrossPlatformInputManager.GetAxis("Horizontal");

		// Steering is mirrored while moving backward.
		if(v < 0)
			h = -h;

		// Horizontal velocity is rebuilt each frame and only y carries over, so gravity keeps
		// adding, e.g. 20 × 0.02 s = 0.4 per frame.
		moveDirection = new Vector3(0, moveDirection.y, 0);
		moveDirection += transform.forward * v * speed;
		moveDirection.y -= gravity * Time.deltaTime;

		if(v > 0)
		{
			body.localRotation = Quaternion.Lerp(body.localRotation, Quaternion.Euler(0, 0, 0), 5 * Time.deltaTime);
		}

		if(v < 0)
		{
			body.localRotation = Quaternion.Lerp(body.localRotation, Quaternion.Euler(0, 180, 0), 5 * Time.deltaTime);
		}

		transform.Rotate(0, h * 100 * Time.deltaTime, 0);

		if(v != 0 || h != 0)
		{
			ChangeState(PlayerState.walk);
		}else
		{
			ChangeState(PlayerState.stand);
		}

		controller.Move(moveDirection * Time.deltaTime);
	}

	void ChangeState(PlayerState newState)
	{
		// The early return stops the trigger from firing again every frame.
		if(state == newState)
			return;

		state = newState;

		if(state == PlayerState.walk)
			animator.SetTrigger("Walk");

		if(state == PlayerState.stand)
			animator.SetTrigger("Stand");
	}
}
