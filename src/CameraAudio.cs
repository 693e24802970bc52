/*
 * Plays a player camera's sounds: looping day or night background music, footsteps whose clip
 * follows the ground type and which play only after a half-second distance check, and one-shot
 * effect, door, thunder and hit sounds loaded on demand from Resources and cached by name in
 * clips. Awake turns off the camera, listener and music source on instances not owned over the
 * network. OnEnable then restores the two volume levels from PlayerPrefs, loads the footstep
 * clips, starts the music and appends the button click to clips. Both volume properties write
 * every change back to PlayerPrefs, under the same keys the main menu audio uses.
 */
using UnityEngine;
using System.Collections.Generic;


public class CameraAudio : MonoBehaviour
{
	private GameManager gManager;



    private AudioSource effectSource;
    private AudioSource receiveHitSource;
	private AudioClip background;
	public AudioSource audioSourceWalking;
	public AudioSource backgroundAudioSource;
	public AudioSource thunderAudioSource;
	public AudioSource doorAudioSource;
	private AudioClip walkingAudioBeton;
	private AudioClip walkingAudioMetal;
	private AudioClip walkingAudioPesak;
	private AudioClip walkingAudioSneg;
	private AudioClip walkingAudioTrava;
	private AudioClip walkingAudioDaske;
	private AudioClip walkingAudioVoda;
	private AudioClip walkingAudioZemlja;
	/// <summary>
	/// Cache of loaded clips, looked up by clip name; OnEnable appends the button click, and the
	/// named players append any clip they load.
	/// </summary>
	public List<AudioClip> clips = new List<AudioClip>();
	
	
	/// <summary>
	/// Camera position when the pending footstep check was scheduled; CallWalkSound measures
	/// movement against it.
	/// </summary>
	private Vector3 oldPosition = Vector3.zero;
	private float musicInBackground;
	private float soundEffects;
	/// <summary>
	/// True while a footstep check is scheduled; lastIsMoving holds the moving flag from the
	/// previous WalkOrStop call.
	/// </summary>
	private bool inMove;
	private bool lastIsMoving;

    private bool isMine;

    void Awake ()
    {
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

		// Only the locally owned instance keeps its camera, listener and music; on the others
		// effectSource and receiveHitSource stay null.
		if (this.networkView == null || !this.networkView.isMine)
        {
            this.isMine = false;
            gameObject.GetComponent<Camera>().enabled = false;
            gameObject.GetComponent<AudioListener>().enabled = false;
			this.backgroundAudioSource.enabled = false;
            return;
        }
        else
        {
            this.isMine = true;
        }

        // Effects play through the AudioSource on the root object, while hits get their own added
        // source, whose volume the SoundEffects setter keeps in step.
        this.effectSource = this.transform.root.audio;
        this.receiveHitSource = gameObject.AddComponent<AudioSource>();
    }
	/// <summary>
	/// Effects volume: setting it saves the value, gives the hit source the same level and caps the
	/// footstep source at 0.15, so 0 gives 0, 0.3 gives 0.3 and 0.5 gives 0.15.
	/// </summary>
	public float SoundEffects
	{
		get
		{
			return soundEffects;
		}
		set
		{
			if(value != 0)
			{
				this.soundEffects = value;
				PlayerPrefs.SetFloat("SoundEffects",this.soundEffects);
			}
			else
			{
				this.soundEffects = 0;
				PlayerPrefs.SetFloat("SoundEffects",this.soundEffects);
			}

			if(audioSourceWalking != null) 
			{
				if(soundEffects == 0)
				{
					audioSourceWalking.volume = 0;
				}
				else if(soundEffects>0.4)
				{
					audioSourceWalking.volume = 0.15F;
				}
				else
				{
					audioSourceWalking.volume = this.soundEffects;
				}
			}
           
            if (receiveHitSource != null)
            {
                receiveHitSource.volume = this.soundEffects;
            }
		}
	}
	
	/// <summary>
	/// Music volume, applied at once to the background source and saved; thunder also plays at this
	/// level.
	/// </summary>
	public float MusicInBackground
	{
		get
		{
			return musicInBackground;
		}
		set
		{
			this.musicInBackground = value;
			this.backgroundAudioSource.volume = this.musicInBackground;
			PlayerPrefs.SetFloat("MusicInBackground",this.musicInBackground);
		}
	}
	
	void OnEnable() 
	{
		// Saved levels are restored through the setters so the sources pick them up; a missing key
		// defaults to 0.5 and is saved.
		if(PlayerPrefs.HasKey("MusicInBackground"))
		{
			this.MusicInBackground = PlayerPrefs.GetFloat("MusicInBackground");
		}
		else
		{
			this.MusicInBackground = 0.5F;
			PlayerPrefs.SetFloat("MusicInBackground",this.MusicInBackground);
		}
		
		if(PlayerPrefs.HasKey("SoundEffects"))
		{
			this.SoundEffects = PlayerPrefs.GetFloat("SoundEffects");
		}
		else
		{
			this.SoundEffects = 0.5F;
			PlayerPrefs.SetFloat("SoundEffects",this.SoundEffects);
		}
		
		// This assigns the raw effects level over the 0.15 cap the setter just applied, so a level
		// of 0.5 leaves footsteps at 0.5 until SoundEffects is set again.
		if(audioSourceWalking != null) 
		{
			audioSourceWalking.volume = this.SoundEffects;
		}
		
		SetWalkingSounds();
		
		
		this.SetBackgroundMusic();
		
		
		// Appended after whatever the list already holds; PlayEffect() plays the clip at index 0.
		AudioClip buttonClick = (AudioClip)Resources.Load("Audio/muzika/Button 1", typeof(AudioClip));
		this.clips.Add(buttonClick);
	}

	
	/// <summary>
	/// Loads every ground clip once so ChangeWalk only swaps references; walkingAudioBeton is the
	/// starting clip.
	/// </summary>
	private void SetWalkingSounds()
	{
		walkingAudioBeton = (AudioClip)Resources.Load("Audio/muzika/Beton 1", typeof(AudioClip));
		walkingAudioMetal = (AudioClip)Resources.Load("Audio/muzika/Metal 1", typeof(AudioClip));
		walkingAudioPesak = (AudioClip)Resources.Load("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));
		walkingAudioSneg = (AudioClip)Resources.Load("Audio/muzika/Sneg 1", typeof(AudioClip));
		walkingAudioTrava = (AudioClip)Resources.Load("Audio/muzika/Trava 1", typeof(AudioClip));
		walkingAudioDaske = (AudioClip)Resources.Load("Audio/muzika/Daske 1", typeof(AudioClip));
		walkingAudioVoda = (AudioClip)Resources.Load("Audio/muzika/Voda 1", typeof(AudioClip));
		walkingAudioZemlja = (AudioClip)Resources.Load("Audio/muzika/Pesak (dirt) 1", typeof(AudioClip));
		audioSourceWalking.clip = walkingAudioBeton;
	}
	
	/// <summary>
	/// Takes a number from Helpers.RandomNumber(1, 10) and GameManager.Day, loads the matching Day
	/// or Night track and loops it; any value outside 1 to 11 falls to the default track. Example:
	/// 3 at night loads Audio/Nocna/Night3.
	/// </summary>
	public void SetBackgroundMusic()
	{
		 string clip = string.Empty;

		
		 switch (Helpers.RandomNumber(1, 10))
		 {
			case 1:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day1" ;
				else
					clip = "Audio/Nocna/Night1" ;
			  break;
			case 2:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day2" ;
				else
					clip = "Audio/Nocna/Night2" ;
			break;
			case 3:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day3" ;
				else
					clip =   "Audio/Nocna/Night3" ;
			  break;
			case 4:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day4" ;
				else
					clip =   "Audio/Nocna/Night4" ;
			  break;
			case 5:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day5" ;
				else
					clip =   "Audio/Nocna/Night5" ;
			  break;
			case 6:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day6" ;
				else
					clip = "Audio/Nocna/Night6" ;
			  break;
			case 7:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day7" ;
				else
					clip =   "Audio/Nocna/Night7" ;
			  break;
			case 8:
				if(gManager.Day)
					clip = "Audio/Dnevna/Day8" ;
				else
					clip =   "Audio/Nocna/Night8" ;
			  break;
			case 9:
					if(gManager.Day)
					clip = "Audio/Dnevna/Day9" ;
				else
					clip =   "Audio/Nocna/Night9" ;
			  break;
			case 10:
					if(gManager.Day)
					 clip = "Audio/Dnevna/Day10" ;
				else
					 clip =   "Audio/Nocna/Night10" ;
			  break;
			case 11:
					if(gManager.Day)
					clip = "Audio/Dnevna/Day10" ;
				else
					clip = "Audio/Nocna/Night11" ;
			  break;
			default:
				clip = "Audio/muzika/BLOCK JUNGLE master1 ogg" ;
				break;
		} 
		// The loaded clip is kept in background so UnLoadMusicInBackground can release it later.
		background = (AudioClip)Resources.Load(clip, typeof(AudioClip));
		backgroundAudioSource.clip = background;
		backgroundAudioSource.Play();
		backgroundAudioSource.loop = true;
	}
	
	/// <summary>
	/// Called with the current moving state; each scheduled check plays at most one step, half a
	/// second after movement starts.
	/// </summary>
	public void WalkOrStop(bool moving)
	{
		if(moving)
		{
			// Starting to move schedules CallWalkSound; while that check is pending, further
			// moving calls change nothing.
			if(!inMove)
			{
				inMove = true;
				oldPosition = transform.position;
				Invoke("CallWalkSound",0.5F);				
			}
			else if(!this.lastIsMoving) 
			{
				// Reached when moving resumes after a stop cancelled the pending check: inMove is
				// still true from that check, so it is cleared here and the next moving call
				// schedules a new one.
				inMove = false;
			}
			
			this.lastIsMoving = true;
		}
		else
		{
			// Stopping silences the current step and cancels any pending check, leaving inMove set
			// for the branch above to clear.
			if(audioSourceWalking.isPlaying)
			{
				audioSourceWalking.Stop();
			}
			if(inMove)
			{
				this.CancelInvoke("CallWalkSound");
			}
			
			this.lastIsMoving = false;
			
		}
	}
	
	/// <summary>
	/// Runs 0.5 s after movement began and plays only if the camera moved more than 0.8 units
	/// without dropping 0.8 or more. Moving from (0,0,0) to (0,0,1) is a drop of 0 and a distance
	/// of 1, so it plays; falling from y 2 to y 0 is a drop of 2, so it stays silent.
	/// </summary>
	private void CallWalkSound()
	{
		inMove = false;
		if(oldPosition.y - transform.position.y < 0.8f && Vector3.Distance(transform.position, oldPosition) > 0.8F)
		{
			audioSourceWalking.Play();
		}
		oldPosition = transform.position;
		
	}
	
	/// <summary>
	/// Swaps the footstep clip by ground name, and an unknown name keeps the current clip; the new
	/// clip is heard from the next Play.
	/// </summary>
	public void ChangeWalk(string ground)
	{
		switch(ground)
		{
		case "beton":
			audioSourceWalking.clip = this.walkingAudioBeton;
			break;
		case "metal":
			audioSourceWalking.clip = this.walkingAudioMetal;
			break;
		case "pesak":
			audioSourceWalking.clip = this.walkingAudioPesak;
			break;
		case "sneg":
			audioSourceWalking.clip = this.walkingAudioSneg;
			break;
		case "trava":
			audioSourceWalking.clip = this.walkingAudioTrava;
			break;
		case "daske":
			audioSourceWalking.clip = this.walkingAudioDaske;
			break;
		case "voda":
			audioSourceWalking.clip = this.walkingAudioVoda;
			break;
		case "zemlja":
			audioSourceWalking.clip = this.walkingAudioZemlja;
			break;
		}
	}
	
	/// <summary>
	/// Plays clips[0] on the effect source unless effects are at 0; Play replaces whatever that
	/// source was playing.
	/// </summary>
	public void PlayEffect()
	{
		if(this.SoundEffects != 0)
		{
			effectSource.clip = this.clips[0];
			effectSource.volume = this.soundEffects;
			effectSource.Play();
		}
	}
	
	
	/// <summary>
	/// Click goes to PlayEffect(); any other name is found in clips or loaded from Audio/muzika and
	/// cached, and PlayOneShot lets it overlap other sounds on the same source.
	/// </summary>
	public void PlayEffect(string clipPlay)
	{
		if(clipPlay=="Click")
		{
			PlayEffect();
		}
		else if(this.SoundEffects != 0)
		{
			AudioClip clip = this.clips.Find(ac => ac.name==clipPlay);
			
			if(clip==null)
			{
				clip = (AudioClip)Resources.Load("Audio/muzika/"+clipPlay);
				
				this.clips.Add(clip);
			}
			
			
			effectSource.clip = clip;
			effectSource.volume = this.soundEffects;
			effectSource.PlayOneShot(clip);
		}
		
	}
	 /// <summary>
	 /// Same lookup and caching as PlayEffect, played on doorAudioSource.
	 /// </summary>
	 public void DoorOpen(string clipPlay)
	{
		if(this.SoundEffects != 0)
		{
			AudioClip clip = this.clips.Find(ac => ac.name==clipPlay);
			
			if(clip==null)
			{
				clip = (AudioClip)Resources.Load("Audio/muzika/"+clipPlay);
				
				this.clips.Add(clip);
			}
			
			
			doorAudioSource.clip = clip;
			doorAudioSource.volume = this.soundEffects;
			doorAudioSource.PlayOneShot(clip);
		}
	}
	
	
	/// <summary>
	/// Runs only when effects are above 0 but plays at the music level, with clips from
	/// Audio/Grmljavina.
	/// </summary>
	public void PlayThunderEffect(string clipPlay)
	{
		if(this.SoundEffects != 0)
		{
			AudioClip clip = this.clips.Find(ac => ac.name==clipPlay);
			
			if(clip==null)
			{
				clip = (AudioClip)Resources.Load("Audio/Grmljavina/"+clipPlay);
				
				this.clips.Add(clip);
			}
			
			
			thunderAudioSource.clip = clip;
			thunderAudioSource.volume = this.musicInBackground;
			thunderAudioSource.PlayOneShot(clip);
		}
		
	}

   
    

	/// <summary>
	/// Plays one of three hit clips at random on the hit source, with the same lookup and caching
	/// as the other effects.
	/// </summary>
	public void PlayReciveHit()
	{
		if(this.SoundEffects != 0)
		{
	        string clipPlay;
			// The int overload of Random.Range excludes the upper bound, so the pick is 0, 1 or 2.
			switch(Random.Range(0,3))
			{
			case 0: 
				clipPlay = "Bol 2";
				break;
			case 1: 
				clipPlay = "Bol 1";
				break;
			case 2: 
				clipPlay = "Bol 3";
				break;
			default:
				clipPlay = "Bol 2";
				break;
			}
	      
			
			AudioClip clip = this.clips.Find(ac => ac.name==clipPlay);
			
			if(clip==null)
			{
				clip = (AudioClip)Resources.Load("Audio/muzika/"+clipPlay);
				
				this.clips.Add(clip);
			}
			
			
            receiveHitSource.clip = clip;
            receiveHitSource.volume = this.soundEffects;
            receiveHitSource.PlayOneShot(clip);
		}
	}
	
	public void UnLoadMusicInBackground()
	{
		// The source is stopped and its clip cleared before the asset is unloaded, and background
		// is nulled so a repeat call skips the unload.
		this.backgroundAudioSource.Stop();
		this.backgroundAudioSource.clip = null;
		if(this.background != null)
		{
			Resources.UnloadAsset(this.background);
		}
		this.background = null;
	}
}
