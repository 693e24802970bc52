/*
 * Sets the walking sound to this object's name when the player enters the trigger; leaving does
 * not change it back.
 */
using UnityEngine;

public class WalkingSoundTrigger : MonoBehaviour
{
    private GameObject thePlayer;
    private void OnTriggerEnter(Collider other)
    {
        if (thePlayer == null)
            thePlayer = Helpers.GetShooter();
        if (other.gameObject == thePlayer)
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk(transform.name);
    }
}
