using System;
using UnityEngine;

/// <summary>
/// What the engine's editor does for a scene, done in code: objects, controls, colliders,
/// animation clips and blank placeholder art.
/// </summary>
public static class LevelKit
{
	public static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Make(string name, Transform parent)
	{
		return Make(name, parent, Vector3.zero);
	}

	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	public static T Control<T>(string name, Transform parent, float x, float y, float width, float height) where T : dfControl
	{
		T control = Add<T>(name, parent);
		control.RelativePosition = new Vector3(x, y, 0);
		control.Size = new Vector2(width, height);
		return control;
	}

	public static T Hidden<T>(T control) where T : dfControl
	{
		control.IsVisible = false;
		return control;
	}

	public static dfButton Button(string name, Transform parent, string text, Action onClick)
	{
		dfButton button = Control<dfButton>(name, parent, 0, 0, 120, 40);
		button.Text = text;
		if (onClick != null)
		{
			button.Click += (control, args) => onClick();
		}
		return button;
	}

	public static dfLabel Label(string name, Transform parent, string text)
	{
		dfLabel label = Control<dfLabel>(name, parent, 0, 0, 200, 30);
		label.Text = text;
		return label;
	}

	public static dfTweenFloat Tween(Component owner, string tweenName, Component target, string member, float from, float to, float length)
	{
		dfTweenFloat tween = owner.gameObject.AddComponent<dfTweenFloat>();
		tween.TweenName = tweenName;
		tween.Target = target;
		tween.MemberName = member;
		tween.StartValue = from;
		tween.EndValue = to;
		tween.Length = length;
		return tween;
	}

	/// <summary>
	/// The notice label: its tween fades it out, and its tween group plays that tween.
	/// </summary>
	public static void Info(Transform parent)
	{
		dfLabel info = Label("Info", parent, string.Empty);
		info.Opacity = 0;
		dfTweenFloat fade = Tween(info, "Fade", info, "Opacity", 1, 0, 3);
		info.gameObject.AddComponent<dfTweenGroup>().Tweens.Add(fade);
	}

	public static BoxCollider Box(string name, Transform parent, Vector3 position, Vector3 size, bool trigger)
	{
		BoxCollider box = Add<BoxCollider>(name, parent);
		box.transform.position = position;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static AnimationClip Clip(string name, float length, params string[] events)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		foreach (string functionName in events)
		{
			AnimationEvent e = new AnimationEvent();
			e.time = length;
			e.functionName = functionName;
			clip.events.Add(e);
		}
		return clip;
	}

	/// <summary>
	/// An Animation holding the clips; the first is its default clip.
	/// </summary>
	public static Animation Animated(GameObject go, params AnimationClip[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips)
		{
			animation.AddClip(clip, clip.name);
		}
		animation.clip = clips.Length > 0 ? clips[0] : null;
		return animation;
	}

	/// <summary>
	/// Blank placeholder art (a clip, a material) registered under the path the code loads, named
	/// after its last part.
	/// </summary>
	public static T Placeholder<T>(string path) where T : UnityEngine.Object, new()
	{
		T asset = new T();
		asset.name = path.Substring(path.LastIndexOf('/') + 1);
		Engine.AddAsset(path, asset);
		return asset;
	}

	public static AudioSource Speaker(GameObject go, bool loop)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.loop = loop;
		return source;
	}
}
