/*
 * Binds a slider to the sound effects volume of the GameManager's camera audio. It reads the value
 * at Start and writes it back on every change.
 */
using UnityEngine;

public class SoundEffectsControl : MonoBehaviour
{
    private GameManager gManager;
    private dfSlider _slider;


    public void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (gManager != null)
        {
            _slider = GetComponent<dfSlider>();
            _slider.Value = gManager.CameraAudio.SoundEffects;
        }
    }
    public void OnValueChanged(dfControl control, float value)
    {
        gManager.CameraAudio.SoundEffects = _slider.Value;
    }

    public void ResetValue()
    {
        // Reset sets 0.5 and also writes it straight to the setting.
        _slider.Value = 0.5f;
        gManager.CameraAudio.SoundEffects = _slider.Value;
    }
}
