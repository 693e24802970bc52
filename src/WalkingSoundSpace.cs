/*
 * Switches the walking sound to this object's name while the player is inside its trigger, and
 * back to "metal" when the player leaves.
 */
using UnityEngine;

public class WalkingSoundSpace : MonoBehaviour
{
    private GameObject thePlayer;
    private void OnTriggerEnter(Collider other)
    {
        // The player is looked up on the first trigger event and then cached.
        if (thePlayer == null)
            thePlayer = Helpers.GetShooter();
        if (other.gameObject == thePlayer)
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk(transform.name);
    }

    private void OnTriggerExit(Collider other)
    {
        if (thePlayer == null)
            thePlayer = Helpers.GetShooter();
        if (other.gameObject == thePlayer)
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk("metal");
    }
}
