using UnityEngine;

/// <summary>
/// A follow script that FollowObjectSorter keeps ordered by distance while it is enabled.
/// </summary>
public class FollowObject : dfFollowObject
{
	void OnEnable()
	{
		FollowObjectSorter.Register(this);
	}

	void OnDisable()
	{
		FollowObjectSorter.Unregister(this);
	}
}
