/*
 * Binds a slider to either the music or the effects volume of CameraAudioMainMenu, chosen by
 * background: Start shows the current level, and clicks or drags write the slider value back,
 * where the properties save it.
 */
using UnityEngine;

public class ControlSoundMainManu : MonoBehaviour
{
	public CameraAudioMainMenu cameraAudio;
	
	private dfSlider _slider;
	
	public bool background;
	
	public void Start()
	{
		this._slider = this.GetComponent<dfSlider>();
		
		if(background)
		{
			this._slider.Value = cameraAudio.MusicInBackground;
		}
		else
		{
			this._slider.Value = cameraAudio.SoundEffects;
		}
	}
	
	public void OnClick()
	{
		if(background)
		{
			cameraAudio.MusicInBackground = this._slider.Value;
		}
		else
		{
			cameraAudio.SoundEffects = this._slider.Value;
		}
	}
	
	public void OnMouseMove(dfControl control, dfMouseEventArgs dragEvent)
	{
		if(background)
		{
			cameraAudio.MusicInBackground = this._slider.Value;
		}
		else
		{
			cameraAudio.SoundEffects = this._slider.Value;
		}
	}
}
