using UnityEngine;

/// <summary>
/// Event handler for gesture events
/// </summary>
/// <typeparam name="T">Type of the gesture that raised the event</typeparam>
public delegate void dfGestureEventHandler<T>( T gesture ) where T : dfGestureBase;

/// <summary>
/// Recognition state of a gesture
/// </summary>
public enum dfGestureState
{
	/// <summary>
	/// Zero is None, so an unset dfGestureState reads as None.
	/// </summary>
	None		= 0,
	Possible	= 1,
	Began		= 2,
	Changed		= 3,
	Ended		= 4,
	Cancelled	= 5,
	Failed		= 6
}
