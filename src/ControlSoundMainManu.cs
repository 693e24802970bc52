using UnityEngine;

public class ControlSoundMainManu : MonoBehaviour
{
	public CameraAudioMainMenu cameraAudio;
	
	private dfSlider _progressBar;
	
	/// <summary>
	/// Chooses which setting this slider drives: background music if true, sound effects otherwise.
	/// </summary>
	public bool background;
	
	public void Start()
	{
		this._progressBar = this.GetComponent<dfSlider>();
		
		if(background)
		{
			this._progressBar.Value = cameraAudio.MusicInBackground;
		}
		else
		{
			this._progressBar.Value = cameraAudio.SoundEffects;
		}
	}
	
	/// <summary>
	/// Clicks and drags both write through the properties, so each change is also saved to
	/// PlayerPrefs.
	/// </summary>
	public void OnClick()
	{
		if(background)
		{
			cameraAudio.MusicInBackground = this._progressBar.Value;
		}
		else
		{
			cameraAudio.SoundEffects = this._progressBar.Value;
		}
	}
	
	public void OnMouseMove(dfControl control, dfMouseEventArgs dragEvent)
	{
		if(background)
		{
			cameraAudio.MusicInBackground = this._progressBar.Value;
		}
		else
		{
			cameraAudio.SoundEffects = this._progressBar.Value;
		}
	}
}
