/*
 * Enumerations for anchoring, orientation, fill direction, drag-and-drop state and intersection
 * results.
 */
using System;
using UnityEngine;

/// <summary>
/// Anchor control configuration options
/// </summary>
[Flags]
public enum dfAnchorStyle
{
	None	= 0,
	Top		= 1, 
	Bottom	= 2, 
	Left	= 4, 
	Right	= 8,
	/// <summary>
	/// All equals 15. The centering and proportional flags use separate bits and combine with it;
	/// for example, All | Proportional is 271.
	/// </summary>
	All		= Top | Bottom | Left | Right,
	CenterHorizontal	= 64,
	CenterVertical		= 128,
	Proportional		= 256
}

public enum dfControlOrientation
{
	Horizontal, 
	Vertical
}

public enum dfFillDirection
{
	Horizontal, 
	Vertical
}

public enum dfDragDropState
{
	None				= 0,
	Dragging			= 1,
	Dropped				= 2,
	Denied				= 3,
	Cancelled			= 4,
	CancelledNoTarget	= 5
}

public enum dfIntersectionType
{
	None			= 0,
	Inside			= 1,
	Intersecting	= 2
}
