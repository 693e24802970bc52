/*
 * Plays main menu audio: a looping background track on an AudioSource added at runtime, and button
 * and named effects on the object's own AudioSource. Volumes are restored from and saved to the
 * same PlayerPrefs keys the in-game camera audio uses, so a change made here carries into play.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraAudioMainMenu : MonoBehaviour
{	
	private AudioSource backgroundSource;
	private AudioSource effectSource;
	public List<AudioClip> clips = new List<AudioClip>();
	private float musicInBackground;
	private float soundEffects;
	
	
	/// <summary>
	/// Setting 0 saves it but leaves effectSource.volume as it was; Play and PlayEffect check for 0
	/// and stay silent instead.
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
				effectSource.volume = soundEffects;
				PlayerPrefs.SetFloat("SoundEffects",this.soundEffects);
			}
			else
			{
				this.soundEffects = 0;
				PlayerPrefs.SetFloat("SoundEffects",this.soundEffects);
			}	
		}
	}
	
	public float MusicInBackground
	{
		get
		{
			return musicInBackground;
		}
		set
		{
			this.musicInBackground = value;
			this.backgroundSource.volume = this.musicInBackground;
			PlayerPrefs.SetFloat("MusicInBackground",this.musicInBackground);
		}
	}
	
	/// <summary>
	/// Plays whatever is at clips[0]; Awake appends the button click to the list.
	/// </summary>
	public void Play()
    {
        if(this.SoundEffects != 0)
        {
			effectSource.clip = this.clips[0];
			effectSource.volume = this.soundEffects;
	        effectSource.Play();
        }
    }
	/// <summary>
	/// Finds the clip by name in clips or loads it from Audio/muzika and caches it; PlayOneShot
	/// lets sounds overlap.
	/// </summary>
	public void PlayEffect(string clipPlay)
    {
		if(this.SoundEffects != 0)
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
	/// Both sources must exist before the properties are set, because their setters write the
	/// sources' volumes.
	/// </summary>
	void Awake()
	{
		effectSource = this.audio;
		backgroundSource = gameObject.AddComponent<AudioSource>();
		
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
		
		
		AudioClip background = (AudioClip)Resources.Load("Audio/muzika/BLOCK JUNGLE master1 ogg", typeof(AudioClip));
		AudioClip buttonClick = (AudioClip)Resources.Load("Audio/muzika/Button 1", typeof(AudioClip));
		this.clips.Add(buttonClick);
		
		this.effectSource.volume = this.soundEffects;
		this.effectSource.clip = buttonClick;
		
		// The background track starts at the restored music volume and loops.
		if(backgroundSource != null) 
		{
			this.backgroundSource.volume = this.musicInBackground;
			this.backgroundSource.clip = background;
			this.backgroundSource.Play();
			this.backgroundSource.loop = true;
		}
	}
}
