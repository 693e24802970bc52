using UnityEngine;

/// <summary>
/// Reads the movement axes each frame and hands them to the motor in the player's facing.
/// </summary>
public class MobileFPSInputController : MonoBehaviour
{
	[HideInInspector]
	public float h;
	[HideInInspector]
	public float v;
	CharacterMotorCS motor;

	void Awake()
	{
		motor = GetComponent<CharacterMotorCS>();
	}

	void Update()
	{
		h = Input.GetAxis("Horizontal");
		v = Input.GetAxis("Vertical");
		Vector3 directionVector = new Vector3(h, 0, v);
		if (directionVector.magnitude > 1)
		{
			directionVector.Normalize();
		}
		motor.inputMoveDirection = transform.rotation * directionVector;
	}
}
