/*
 * Moves a CharacterController once per Update: horizontal speed is inputMoveDirection times
 * maxForwardSpeed while canControl, and a vertical speed is set by a jump from the ground and
 * pulled down by gravity. The Below flag that Move returns becomes grounded, which the next
 * frame's jump check and GetisMovingForAnimationController both read.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorMovement
{
	public float maxForwardSpeed = 10f;
	public float gravity = 10f;
	public float maxFallSpeed = 20f;
}

/// <summary>
/// Moves the player's CharacterController: inputMoveDirection while canControl, gravity up to
/// maxFallSpeed while in the air, and a jump on inputJump from the ground.
/// </summary>
public class CharacterMotorCS : MonoBehaviour
{
	public bool canControl = true;
	[HideInInspector]
	public bool inputJump = false;
	[HideInInspector]
	public Vector3 inputMoveDirection = Vector3.zero;
	[HideInInspector]
	public bool grounded = true;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	float jumpHeight = 1f;

	CharacterController controller;
	float verticalSpeed;

	void Awake()
	{
		controller = GetComponent<CharacterController>();
	}

	void Update()
	{
		Vector3 move = canControl ? inputMoveDirection * movement.maxForwardSpeed : Vector3.zero;
		if (grounded && canControl && inputJump)
		{
			// Launch speed that rises exactly jumpHeight under gravity: sqrt(2 × 1 × 10) ≈ 4.47
			// with the defaults.
			verticalSpeed = Mathf.Sqrt(2f * jumpHeight * movement.gravity);
		}
		verticalSpeed = Mathf.Max(verticalSpeed - movement.gravity * Time.deltaTime, -movement.maxFallSpeed);

		CollisionFlags flags = controller.Move((move + Vector3.up * verticalSpeed) * Time.deltaTime);
		grounded = (flags & CollisionFlags.Below) != 0;
		if (grounded || (flags & CollisionFlags.Above) != 0)
		{
			verticalSpeed = 0;
		}
	}

	public bool GetisMovingForAnimationController()
	{
		return canControl && grounded && inputMoveDirection.sqrMagnitude > 0.01f;
	}
}
