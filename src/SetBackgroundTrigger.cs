/*
 * When a Player-tagged collider enters, stores the current background volume on the parent's
 * SetBackgroundMusic and plays its fade-out. It then ignores further entries for 30 seconds, until
 * the coroutine clears musicChanged.
 */
using UnityEngine;
using System.Collections;

public class SetBackgroundTrigger : MonoBehaviour 
{
	SetBackgroundMusic backgroundMusic;
	bool musicChanged;
	// Use this for initialization
	void Start () 
	{
		// SetBackgroundMusic must sit on the direct parent.
		backgroundMusic = gameObject.transform.parent.GetComponent<SetBackgroundMusic>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !musicChanged)
		{
			backgroundMusic.savedVolumeValue = backgroundMusic.gManager.backgroundSlider.Value;
			musicChanged = true;
			backgroundMusic.fadeOut.Play();
			StartCoroutine("CanChangeMusic");
		}
	}

	IEnumerator CanChangeMusic()
	{
		yield return new WaitForSeconds(30);
		musicChanged = false;
	}
}
