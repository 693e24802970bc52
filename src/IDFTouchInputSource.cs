using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstracts the Unity touch input interface
/// </summary>
public interface IDFTouchInputSource
{

	int TouchCount { get; }

	IList<dfTouchInfo> Touches { get; }

	void Update();

	/// <summary>
	/// Valid indexes run from zero to TouchCount minus one.
	/// </summary>
	dfTouchInfo GetTouch( int index );

}
