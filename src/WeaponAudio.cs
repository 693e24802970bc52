/*
 * Chooses and plays the firing sound for the weapon in use, loading clips from Resources on demand
 * and caching them in clips. ChangeSound maps a weapon name to a clip name and records the weapon
 * in lastWeaponSound, so later calls can reselect the clip after the AudioSource has been given
 * another one. Awake decides whether this object is locally owned, which selects a different
 * Hellfire sound, and finds the camera's CameraAudio for volume. StartShooting and StopShooting
 * start and stop playback.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponAudio : MonoBehaviour
{
    private bool isMine;
    private bool canIshoot;
    private CameraAudio camAudio;
    public string lastWeaponSound = string.Empty;
    public List<AudioClip> clips = new List<AudioClip>();

    private void Awake()
    {
        // With no networkView the object counts as local; only a networkView owned by another peer
        // marks it remote.
        if (networkView != null && !networkView.isMine)
        {
            isMine = false;
        }
        else
        {
            isMine = true;
        }
        // If there is no main camera, canIshoot stays false, and StartShooting will not play until
        // it finds one.
        if (Helpers.GetMainCameraGO() != null)
        {
            camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
            audio.volume = camAudio.SoundEffects;
            canIshoot = true;
        }
    }

    public void ChangeSound(string name)
    {
        // A weapon name not listed falls to default and passes an empty clip name on.
        string clipPlay = string.Empty;
        switch (name)
        {
            case "AK47_spec":
                clipPlay = "AK47 single";
                break;
            case "AK47":
                clipPlay = "AK47";
                break;
            case "M16_spec":
                clipPlay = "M16";
                break;
            case "DesertEagleGold" :
            case "DesertEagleRegular":
                clipPlay = "Pistolj 2";
                break;
            case "Glock" :
                clipPlay = "Glock";
                break;
            case "Shotgun":
            case "SPAS":
                clipPlay = "Pumparica 2";
                break;
            case "Rocket_Launcher_BMFG":
                clipPlay = "Bazuka 2";
                break;
            case "Grenade_Launcher":
                clipPlay = "Grenade launcher";
                break;
            case "SniperWeak":
            case "SniperStrong":
                clipPlay = "Sniper 2";
                break;
            case "Hellfire":
                // The local owner gets the looping clip; copies on other peers get the solo clip.
                if (isMine)
                {
                    clipPlay = "Gatling GUN LOOP";
                }
                else
                {
                    clipPlay = "Minigun solo";
                }
                break;
            case "Sword":
            case "SwordDiamond":
                clipPlay = "SwordWoosh";
                break;
            default:
                break;
        }

        ChangeWeaponSound(clipPlay);
        // The weapon name is recorded after the clip is chosen, so RefreshWeaponSound and
        // ReturnFromOptions replay the same choice.
        lastWeaponSound = name;
    }

    public void RefreshWeaponSound()
    {
        ChangeSound(lastWeaponSound);
    }

    public void ChangeWeaponSound(string clipPlay)
    {
        // With no CameraAudio, or with sound effects at 0, the clip is left unchanged.
        if (camAudio != null && camAudio.SoundEffects != 0)
        {
            // The cache is checked first; on a miss the clip is loaded from Audio/muzika/ and only
            // a non-null result is cached, so a failed load is tried again next time and
            // audio.clip is set to null.
            AudioClip clip = clips.Find(ac => ac.name == clipPlay);
            if ( clip == null )
            {
                clip = Resources.Load("Audio/muzika/" + clipPlay) as AudioClip;
                if (clip != null)
                {
                    clips.Add(clip);
                }
            }
            audio.clip = clip;
        }
    }

    public void ReturnFromOptions ()
    {
        ChangeSound(lastWeaponSound);
    }

    public void StartShooting()
    {
        // Picks up the camera audio if Awake found none; canIshoot is set wherever it is found.
        if (camAudio == null && Helpers.GetMainCameraGO() != null)
        {
            camAudio = Helpers.GetMainCameraGO().GetComponent<CameraAudio>();
            audio.volume = camAudio.SoundEffects;
            canIshoot = true;
        }
        // These names belong to other sounds; if the AudioSource holds one of them or no clip at
        // all, the weapon clip is restored before playing.
        if (audio.clip == null || audio.clip.name == "Button 1" || audio.clip.name == "Kasa"
            || audio.clip.name == "door_opening" || audio.clip.name == "DoorOpen2" || audio.clip.name == "BulletCollect"
            || audio.clip.name == "CoinCollect")
        {
            ChangeSound(lastWeaponSound);
        }
        if (canIshoot)
        {
            // Volume is reread on each shot, so a changed setting applies at once.
            audio.volume = camAudio.SoundEffects;
            audio.Play();
        }
    }

    public void StopShooting()
    {
        audio.Stop();
    }
}
