/*
 * Finds the fade-out and fade-in tweens on the GameManager's background slider. ChangeSound fades
 * the volume back up to savedVolumeValue while CameraAudio switches track; SetBackgroundTrigger
 * stores that value and plays fadeOut beforehand.
 */
using UnityEngine;

public class SetBackgroundMusic : MonoBehaviour 
{
	CameraAudio cAudio;
	[HideInInspector]
	public GameManager gManager;
	[HideInInspector]
	public dfTweenFloat fadeOut;
	[HideInInspector]
	public dfTweenFloat fadeIn;
	dfTweenFloat[] fadeEffects;
	[HideInInspector]
	public float savedVolumeValue;

	// Use this for initialization
	void Start () 
	{
		cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		fadeEffects = gManager.backgroundSlider.GetComponents<dfTweenFloat>();
		// Both tweens are assigned here only when the first component is named "Fade Out".
		if (fadeEffects[0].TweenName == "Fade Out")
		{
			fadeOut = fadeEffects[0];
			fadeIn = fadeEffects[1];
		}
	}

	public void ChangeSound()
	{
		fadeIn.EndValue = savedVolumeValue;
		fadeIn.Play();
		cAudio.SetBackgroundMusic();
	}
}
