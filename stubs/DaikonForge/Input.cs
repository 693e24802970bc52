// Stand-in for the GUI library's input: event arguments, touches, and the input manager that turns the host's pointer actions into control events.
using System;
using System.Collections.Generic;
using UnityEngine;

public class dfList<T> : List<T> { }

public class dfRenderData { }

public class dfKeyEventArgs { }

public class dfFocusEventArgs { }

public abstract class dfGestureBase : MonoBehaviour { }

public class dfMouseEventArgs
{
	public dfControl Source;
	public Vector2 Position;
	public bool Used;

	public void Use() { Used = true; }
}

public class dfTouchEventArgs : dfMouseEventArgs
{
	public dfTouchInfo Touch;
}

public class dfDragEventArgs : dfMouseEventArgs
{
	public object Data;
	public dfDragDropState State = dfDragDropState.None;
	public dfControl Target;
}

public struct dfTouchInfo
{
	public int fingerId;
	public TouchPhase phase;
	public Vector2 position;
	public Vector2 deltaPosition;

	public dfTouchInfo(Touch touch)
	{
		fingerId = touch.fingerId;
		phase = touch.phase;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
	}
}

public class dfMobileTouchInputSource : IDFTouchInputSource
{
	public int TouchCount { get { return Input.touchCount; } }

	public IList<dfTouchInfo> Touches
	{
		get
		{
			var touches = new List<dfTouchInfo>();
			for (int i = 0; i < Input.touchCount; i++)
				touches.Add(GetTouch(i));
			return touches;
		}
	}

	/// <summary>The touches are read from the engine's input when asked for.</summary>
	public void Update() { }

	public dfTouchInfo GetTouch(int index) { return new dfTouchInfo(Input.GetTouch(index)); }
}

/// <summary>
/// Turns pointer actions into control events. levelNumber tells the game which level's GUI this is.
/// Each action returns false, and raises nothing, when the control does not take input.
/// </summary>
public class dfInputManager : MonoBehaviour
{
	public int levelNumber;

	static Vector2 ScreenPoint(dfControl control)
	{
		return new Vector2(control.RelativePosition.x + control.Width / 2, Screen.height - control.RelativePosition.y - control.Height / 2);
	}

	/// <summary>Pointer down, a frame, then up and click.</summary>
	public static bool Click(dfControl control)
	{
		if (!control.TakesInput)
			return false;
		var args = new dfMouseEventArgs { Source = control, Position = ScreenPoint(control) };
		control.Raise("MouseDown", args);
		Engine.Step();
		control.Raise("MouseUp", args);
		control.Raise("Click", args);
		return true;
	}

	/// <summary>Pointer down on the slider, its thumb moved to the value, pointer up.</summary>
	public static bool Slide(dfSlider slider, float value)
	{
		if (!slider.TakesInput)
			return false;
		var args = new dfMouseEventArgs { Source = slider, Position = ScreenPoint(slider) };
		slider.Raise("MouseDown", args);
		slider.Value = value;
		slider.Raise("MouseMove", args);
		slider.Raise("MouseUp", args);
		slider.Raise("Click", args);
		return true;
	}

	/// <summary>A drag from the source dropped on the target.</summary>
	public static bool Drag(dfControl source, dfControl target)
	{
		if (!source.TakesInput || !target.TakesInput)
			return false;
		var args = new dfDragEventArgs { Source = source, Position = ScreenPoint(source) };
		source.Raise("DragStart", args);
		if (args.State != dfDragDropState.Dragging)
			return false;
		args.Target = target;
		args.Position = ScreenPoint(target);
		target.Raise("DragDrop", args);
		if (args.State == dfDragDropState.Dragging)
			args.State = dfDragDropState.Denied;
		source.Raise("DragEnd", args);
		return true;
	}

	/// <summary>A finger pressed on the control, moved by (dx, dy) over one frame, and lifted.</summary>
	public static bool Touch(dfControl control, float dx, float dy)
	{
		if (!control.TakesInput)
			return false;
		var touch = new Touch { fingerId = 0, phase = TouchPhase.Began, position = ScreenPoint(control) };
		Input.SetTouches(touch);
		control.Raise("MouseDown", new dfTouchEventArgs { Source = control, Position = touch.position, Touch = new dfTouchInfo(touch) });
		touch.phase = TouchPhase.Moved;
		touch.deltaPosition = new Vector2(dx, dy);
		touch.position += touch.deltaPosition;
		Input.SetTouches(touch);
		Engine.Step();
		touch.phase = TouchPhase.Ended;
		touch.deltaPosition = Vector2.zero;
		Input.SetTouches(touch);
		control.Raise("MouseUp", new dfTouchEventArgs { Source = control, Position = touch.position, Touch = new dfTouchInfo(touch) });
		Input.SetTouches();
		return true;
	}
}
