using UnityEngine;

/// <summary>
/// Turns the sun and moon around the level, forward by day and back by night.
/// </summary>
public class SpinAround : MonoBehaviour
{
	public bool rotateForward = true;
	float speed = 1.5f;

	void Update()
	{
		float direction = rotateForward ? 1f : -1f;
		transform.Rotate(Vector3.right * direction * speed * Time.deltaTime);
	}
}
