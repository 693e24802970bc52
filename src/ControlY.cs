/*
 * Holds the camera pitch: setting RotationY adds the value to the total, then clamps the total to
 * -75..80.
 */
using UnityEngine;

public class ControlY : MonoBehaviour
{
	private float rotationY = 0;
	float minimumY = -75F;
	float maximumY = 80F;
	
	public float RotationY
	{
		get
		{
			return rotationY;
		}
		set
		{
			rotationY += value;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			
		}
	}
}
