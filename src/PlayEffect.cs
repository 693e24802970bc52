/*
 * Plays the effect named by nameAudio through the GameManager's camera audio each time this
 * control is clicked.
 */
using UnityEngine;

public class PlayEffect : MonoBehaviour
{
    private GameManager gManager;
    public string nameAudio;
    private void OnEnable()
    {
        // gManager is looked up again on every enable.
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
    }
    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        gManager.CameraAudio.PlayEffect(nameAudio);
    }
}
