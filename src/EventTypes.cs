using UnityEngine;

/// <summary>
/// Event handler for events where a value will be exposed via properties, such as
/// changes in the control's state (visibility, mouse enter/leave, etc.)
/// </summary>
/// <typeparam name="T">Type of the value that will be exposed as an event argument</typeparam>
[dfEventCategory("Properties")]
public delegate void PropertyChangedEventHandler<T>( dfControl control, T value );

/// <summary>
/// Event handler for events where the value is available but the signal is more 
/// important than the data, for example when dragging and dropping. In those
/// cases, the event will be raised on each frame change, and the value will evolve
/// but the information can be accessed via the concrete data available in the
/// value of the event data.
/// </summary>
/// <typeparam name="T">Type of the value that will be exposed as an event argument</typeparam>
[dfEventCategory("Properties")]
public delegate void ValueChangedEventHandler<T>( object sender, T value );

/// <summary>
/// Event handler for mouse input events
/// </summary>
/// <param name="control">The control that raised the event</param>
/// <param name="mouseEvent">Detailed information about the event</param>
[dfEventCategory( "Mouse Input" )]
public delegate void MouseEventHandler( dfControl control, dfMouseEventArgs mouseEvent );

/// <summary>
/// Event handler for events that have no additional information
/// </summary>
/// <param name="control">The control that raised the event</param>
[dfEventCategory( "General" )]
public delegate void ControlCallbackHandler( dfControl control );

/// <summary>
/// Event handler for keyboard input events
/// </summary>
/// <param name="control">The control that raised the event</param>
/// <param name="keyEvent">Detailed information about the event</param>
[dfEventCategory( "Keyboard Input" )]
public delegate void KeyPressHandler( dfControl control, dfKeyEventArgs keyEvent );

/// <summary>
/// Event handler for multi-touch input events
/// </summary>
/// <param name="control">The control that raised the event</param>
/// <param name="touchData">Detailed information about the event</param>
[dfEventCategory( "Mouse Input" )]
public delegate void ControlMultiTouchEventHandler( dfControl control, dfTouchEventArgs touchData );

/// <summary>
/// Event handler for focus input events
/// </summary>
/// <param name="control">The control that raised the event</param>
/// <param name="args">Detailed information about the event</param>
[dfEventCategory( "Focus" )]
public delegate void FocusEventHandler( dfControl control, dfFocusEventArgs args );

/// <summary>
/// Event handler for child control events
/// </summary>
/// <param name="container">The container that raised the event</param>
/// <param name="child">The child control</param>
[dfEventCategory( "Child Controls" )]
public delegate void ChildControlEventHandler( dfControl container, dfControl child );

/// <summary>
/// Event handler for drag and drop events
/// </summary>
/// <param name="control">The control that raised the event</param>
/// <param name="dragEvent">Information about the dragging operation</param>
[dfEventCategory( "Drag and Drop" )]
public delegate void DragEventHandler( dfControl control, dfDragEventArgs dragEvent );

/// <summary>
/// Event handler for tween completed events
/// </summary>
/// <param name="sender"></param>
[dfEventCategory( "Animation Events" )]
public delegate void TweenNotification( dfTweenPlayableBase sender );
