using UnityEngine;

/// <summary>
/// The main menu's manager: its camera audio plays the shop's sounds, and the play button starts the game level.
/// </summary>
public class DfManager : MonoBehaviour
{
	public CameraAudioMainMenu cm;
	public SplashScreen splashScreen;

	public void PlayGame()
	{
		splashScreen.StartSplash(1);
	}
}
