/*
 * Links a sensitivity slider to the CameraControl instances in controles. Slider values are mapped
 * to an internal sensitivity, saved under the Sensitivity key and pushed to each control, and
 * sniper mode temporarily forces a fixed low value.
 */
using UnityEngine;

public class CameraOptions : MonoBehaviour
{
	private dfSlider _slider;
	
	public CameraControl[] controles;
	private float sensitivity;
	
	/// <summary>
	/// Maps a slider value v to 0.05 + v/4 and back, so 0.7 is stored as 0.225 and read back as
	/// 0.7.
	/// </summary>
	public float Sensitivity
	{
		get
		{
			return (sensitivity-0.05f)*4;
		}
		set
		{
			sensitivity = 0.05f+value/4;
			PlayerPrefs.SetFloat("Sensitivity",this.sensitivity);
			
			for(int i =0; i<this.controles.Length;i++)
			{
				CameraControl control = controles[i];
				control.Sensitivity = this.sensitivity;
			}
		}
	}
	
	void Awake()
	{
		if(PlayerPrefs.HasKey("Sensitivity"))
		{
			// The saved value is already in internal form, so it is applied directly without the
			// mapping.
			this.sensitivity = PlayerPrefs.GetFloat("Sensitivity");
			for(int i =0; i<this.controles.Length;i++)
			{
				CameraControl control = controles[i];
				control.Sensitivity = this.sensitivity;
			}
		}
		else
		{
			this.Sensitivity = 0.7f;
		}
	}
	
	public void TestTest()
	{
		this.Sensitivity = this._slider.Value;
	}
	
	public void Start()
	{
		this._slider = this.GetComponent<dfSlider>();
		this._slider.Value = this.Sensitivity;
	}
	
	public void OnMouseMove(dfControl control, dfMouseEventArgs dragEvent)
	{
		this.Sensitivity = this._slider.Value;
	}
	
	public void SensitivityReset()
	{
		this._slider.Value = 0.7f;
		this.Sensitivity = this._slider.Value;
	}
	
	public void ShowSniperSensitivity()
	{
		for(int i =0; i<this.controles.Length;i++)
		{
			CameraControl control = controles[i];
			control.Sensitivity = 0.05f;
		}
	}
	
	
	/// <summary>
	/// When show is true every control gets 0.05, which is 0.115 after CameraControl's scaling;
	/// when false the saved sensitivity is restored.
	/// </summary>
	public void SniperSensitivity(bool show)
	{
		for(int i =0; i<this.controles.Length;i++)
		{
			CameraControl control = controles[i];
			if(show)
			{
				control.Sensitivity = 0.05f;
			}
			else
			{
				control.Sensitivity = this.sensitivity;
			}
		}
		
	}
}
