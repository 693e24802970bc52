// Stand-in for the GUI library's tweens, follow script, coverflow and sample list field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public string TweenName = string.Empty;

	public abstract void Play();
}

/// <summary>Moves a float member of the target component from StartValue to EndValue over Length simulated seconds.</summary>
public class dfTweenFloat : dfTweenPlayableBase
{
	public Component Target;
	public string MemberName = "Opacity";
	public float StartValue;
	public float EndValue = 1f;
	public float Length = 1f;
	public bool SyncStartValueWhenRun;
	bool playing;
	float elapsed;

	public event TweenNotification TweenCompleted;

	public override void Play()
	{
		if (SyncStartValueWhenRun)
			StartValue = Read();
		playing = true;
		elapsed = 0;
		Apply(StartValue);
	}

	void Update()
	{
		if (!playing)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < Length)
		{
			Apply(Mathf.Lerp(StartValue, EndValue, elapsed / Length));
			return;
		}
		Apply(EndValue);
		playing = false;
		if (TweenCompleted != null)
			TweenCompleted(this);
	}

	float Read()
	{
		PropertyInfo property = Target.GetType().GetProperty(MemberName);
		return (float)(property != null ? property.GetValue(Target) : Target.GetType().GetField(MemberName).GetValue(Target));
	}

	void Apply(float value)
	{
		if (Target == null)
			return;
		PropertyInfo property = Target.GetType().GetProperty(MemberName);
		if (property != null)
			property.SetValue(Target, value);
		else
			Target.GetType().GetField(MemberName).SetValue(Target, value);
	}
}

public class dfTweenGroup : dfTweenPlayableBase
{
	public List<dfTweenPlayableBase> Tweens = new List<dfTweenPlayableBase>();

	public override void Play()
	{
		foreach (dfTweenPlayableBase tween in Tweens)
			tween.Play();
	}
}

/// <summary>Places its control, each frame, at the screen point of attach plus offset.</summary>
public class dfFollowObject : MonoBehaviour
{
	public Camera mainCamera;
	public GameObject attach;
	public Vector3 offset;

	void Awake()
	{
		if (mainCamera == null)
			mainCamera = Camera.main;
	}

	void Update()
	{
		if (attach == null || mainCamera == null)
			return;
		var control = GetComponent<dfControl>();
		Vector2 screen = mainCamera.WorldToScreenPoint(attach.transform.position + offset);
		dfGUIManager manager = control.GetManager();
		control.RelativePosition = manager != null ? manager.ScreenToGui(screen) : screen;
	}
}

public class dfCoverflow : MonoBehaviour
{
	public int selectedIndex;
}

/// <summary>The library's sample list field: a selected index and an event when it changes.</summary>
public class DemoListField : MonoBehaviour
{
	int selectedIndex;

	public event EventHandler SelectedIndexChanged;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex == value)
				return;
			selectedIndex = value;
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, EventArgs.Empty);
		}
	}
}
