using UnityEngine;

public class Button : MonoBehaviour
{
	public bool opened = false;
	CameraAudio cAudio;
	
	// Use this for initialization
	void Start()
	{
		// The local player's camera audio; a copy this client doesn't own has no effect source.
		cAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Opens only once; the flag stops the sound and animation from replaying on later entries.
		if(other.tag == "Player" && !opened)
		{
			cAudio.PlayEffect("DoorOpen2");
			animation.Play();

			// The parent must have an animation clip named "Take 001".
			transform.parent.animation.CrossFade("Take 001");
			opened = true;
		}
	}
	
	
}
