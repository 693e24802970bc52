// Stand-in for the GUI library's controls: visibility, enabling, size, child controls, values and input events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AttributeUsage(AttributeTargets.Delegate)]
public class dfEventCategoryAttribute : Attribute
{
	/// <summary>
	/// The category argument is ignored in this stub, whereas the library's attribute keeps it as
	/// its Category.
	/// </summary>
	public dfEventCategoryAttribute(string category) { }
}

public class dfControl : MonoBehaviour
{
	bool visible = true;
	bool controlEnabled = true;
	/// <summary>
	/// Opacity here is a plain field, so any value is kept as set. In the library it is a property
	/// that clamps to 0 to 1 and signals a change.
	/// </summary>
	public float Opacity = 1f;
	public Vector2 Size = new Vector2(100, 30);
	public Vector3 RelativePosition = Vector3.zero;
	public int ZOrder;

	public event MouseEventHandler Click;
	public event MouseEventHandler MouseDown;
	public event MouseEventHandler MouseUp;
	public event MouseEventHandler MouseMove;
	public event DragEventHandler DragStart;
	public event DragEventHandler DragDrop;
	public event DragEventHandler DragEnd;

	public bool IsVisible
	{
		get { return visible; }
		set { visible = value; }
	}

	public bool IsEnabled
	{
		get { return controlEnabled; }
		set { controlEnabled = value; }
	}

	public float Width
	{
		get { return Size.x; }
		set { Size = new Vector2(value, Size.y); }
	}

	public float Height
	{
		get { return Size.y; }
		set { Size = new Vector2(Size.x, value); }
	}

	public dfControl Parent { get { return transform.parent == null ? null : transform.parent.GetComponent<dfControl>(); } }

	public IList<dfControl> Controls
	{
		get
		{
			var controls = new List<dfControl>();
			foreach (Transform child in transform)
			{
				var control = child.GetComponent<dfControl>();
				if (control != null)
					controls.Add(control);
			}
			return controls;
		}
	}

	/// <summary>Input reaches a control only while it and every control above it are visible and enabled.</summary>
	public bool TakesInput
	{
		get { return gameObject.activeInHierarchy && visible && controlEnabled && (Parent == null || Parent.TakesInput); }
	}

	public void BringToFront()
	{
		if (Parent != null)
			ZOrder = Parent.Controls.Max(c => c.ZOrder) + 1;
	}

	public dfGUIManager GetManager()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			var manager = t.GetComponent<dfGUIManager>();
			if (manager != null)
				return manager;
		}
		return null;
	}

	public void RemoveControl(dfControl child)
	{
		if (child.transform.parent == transform)
			child.transform.parent = null;
	}

	/// <summary>
	/// Raises the event both as the C# event and as a call, on every script of this object, of
	/// the method named On + the event, taking either no parameters or the control and the args.
	/// </summary>
	public void Raise(string eventName, dfMouseEventArgs args)
	{
		Delegate handler = null;
		switch (eventName)
		{
			case "Click": handler = Click; break;
			case "MouseDown": handler = MouseDown; break;
			case "MouseUp": handler = MouseUp; break;
			case "MouseMove": handler = MouseMove; break;
			case "DragStart": handler = DragStart; break;
			case "DragDrop": handler = DragDrop; break;
			case "DragEnd": handler = DragEnd; break;
		}
		Signal("On" + eventName, handler, args);
	}

	internal void Signal(string methodName, Delegate handler, object args)
	{
		if (handler != null)
			foreach (Delegate d in handler.GetInvocationList())
			{
				try
				{
					d.DynamicInvoke(this, args);
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					Engine.LogException(e.InnerException);
				}
			}
		foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
			Engine.Send(script, methodName, new[] { this, args });
	}
}

public class dfPanel : dfControl, IDFControlHost
{
	public string BackgroundSprite = string.Empty;

	public T AddControl<T>() where T : dfControl { return (T)AddControl(typeof(T)); }

	public dfControl AddControl(Type ControlType)
	{
		var go = new GameObject(ControlType.Name);
		go.transform.parent = transform;
		return (dfControl)go.AddComponent(ControlType);
	}

	public void AddControl(dfControl child) { child.transform.parent = transform; }

	public dfControl AddPrefab(GameObject prefab)
	{
		var go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		return go.GetComponent<dfControl>();
	}
}

public class dfScrollPanel : dfPanel { }

public class dfLabel : dfControl
{
	public string Text = string.Empty;
}

public class dfRichTextLabel : dfLabel
{
	/// <summary>The last line is what a reader of the box sees.</summary>
	public void ScrollToBottom() { }
}

public class dfButton : dfControl
{
	public string Text = string.Empty;
	public Color32 TextColor = new Color32(255, 255, 255, 255);
	public string BackgroundSprite = string.Empty;
}

public class dfSlider : dfControl
{
	float sliderValue;
	public float MinValue;
	public float MaxValue = 1f;

	public event PropertyChangedEventHandler<float> ValueChanged;

	public float Value
	{
		get { return sliderValue; }
		set
		{
			value = Mathf.Clamp(value, MinValue, MaxValue);
			if (value == sliderValue)
				return;
			sliderValue = value;
			Signal("OnValueChanged", ValueChanged, value);
		}
	}
}

public class dfProgressBar : dfControl
{
	float barValue;
	public float MinValue;
	public float MaxValue = 1f;

	public float Value
	{
		get { return barValue; }
		set { barValue = Mathf.Clamp(value, MinValue, MaxValue); }
	}
}

public class dfSprite : dfControl { }

public class dfSlicedSprite : dfSprite { }

public class dfTextureSprite : dfControl { }

public class dfScrollbar : dfControl { }

public class dfTouchJoystick : dfControl { }

public class dfGUIManager : MonoBehaviour
{
	/// <summary>Screen points count up from the bottom, GUI points down from the top.</summary>
	public Vector2 ScreenToGui(Vector2 position) { return new Vector2(position.x, Screen.height - position.y); }
}
