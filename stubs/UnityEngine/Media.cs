// Stand-in for the engine's cameras, animation, audio and renderers: they keep what is set; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		[NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
			}
		}

		float HalfHeight { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (2f * position.x / Screen.width - 1f) * HalfHeight * Aspect;
			float y = (2f * position.y / Screen.height - 1f) * HalfHeight;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(local.z) < 1e-5f)
				local.z = 1e-5f;
			return new Vector3(
				(local.x / (local.z * HalfHeight * Aspect) + 1f) * 0.5f * Screen.width,
				(local.y / (local.z * HalfHeight) + 1f) * 0.5f * Screen.height,
				local.z);
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float startedAt;

		/// <summary>The clip of the last PlayOneShot, which plays beside the source's own clip.</summary>
		public AudioClip lastOneShot { get; private set; }

		public bool isPlaying
		{
			get { return playing && enabled && clip != null && (loop || Time.time < startedAt + clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;

		public float speed = 1f;
		public float time;
		public float length { get { return clip.length; } }
	}

	public class Animator : Behaviour { }

	/// <summary>Named clips that play on the simulated clock; an event's function is sent to the object when its time is reached.</summary>
	public class Animation : Behaviour
	{
		internal static readonly List<Animation> all = new List<Animation>();

		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] Dictionary<string, AnimationState> states;

		public void AddClip(AnimationClip clip, string newName)
		{
			clips.Add(clip);
			clip.name = newName;
			states = null;
		}

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null)
					states = clips.ToDictionary(c => c.name, c => new AnimationState { clip = c });
				return states;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return States.TryGetValue(name, out state) ? state : null;
			}
		}

		public bool isPlaying { get { return States.Values.Any(s => s.playing); } }

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>Stops the other clips; a clip that is already playing goes on from where it is.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in States.Values)
				if (other != state)
					other.playing = false;
			state.playing = true;
			return true;
		}

		/// <summary>
		/// There is no blending here: the clip switches at once, where Unity fades it in over a
		/// default of 0.3 seconds.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState state in States.Values)
				Rewind(state);
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
				Rewind(state);
		}

		static void Rewind(AnimationState state)
		{
			state.playing = false;
			state.time = 0;
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState state in States.Values.ToArray())
			{
				if (!state.playing)
					continue;
				float from = state.time;
				state.time += dt * state.speed;
				foreach (AnimationEvent e in state.clip.events)
					if (state.speed >= 0 ? from < e.time && e.time <= state.time : state.time <= e.time && e.time < from)
						gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
				// Every clip stops and rewinds at either end, because this stub has no wrap mode;
				// a clip set to loop in Unity plays only once here.
				if (state.time >= state.length || state.time < 0)
					Rewind(state);
			}
		}
	}
}
