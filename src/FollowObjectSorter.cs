/*
 * Keeps registered FollowObject controls layered by distance. Each Update measures the squared
 * camera-to-target distance, sorts farthest first and hands out consecutive ZOrder values starting
 * from the lowest one the group already used, so nearer targets get higher ZOrders. The list is
 * static, and one sorter object is created on first use.
 */
using System;
using UnityEngine;

public class FollowObjectSorter : MonoBehaviour
{
	
	#region Iterno
	
	private class FollowSortRecord : System.IComparable<FollowSortRecord>
	{
		public float distance;
		public FollowObject follow;
		public dfControl control;
		
		public FollowSortRecord(FollowObject follow)
		{
			this.follow = follow;
			this.control = follow.GetComponent<dfControl>();
		}
		
		/// <summary>
		/// The reversed comparison sorts by descending distance.
		/// </summary>
		public int CompareTo(FollowSortRecord other)
		{
			return other.distance.CompareTo(this.distance);
		}
		
	}
	
	#endregion
	
	private static dfList<FollowSortRecord> list = new dfList<FollowSortRecord>();
	
	private static FollowObjectSorter _instance;
	
	public FollowObjectSorter()
	{
		
	}
	
	public static FollowObjectSorter Instance
	{
		get
		{
			lock (typeof(FollowObjectSorter))
			{
				if (_instance == null && Application.isPlaying)
				{
					var go = new GameObject("Follow Object Sorter");
					_instance = go.AddComponent<FollowObjectSorter>();
					// A newly created sorter starts with an empty list.
					list.Clear();
				}

				return _instance;
			}
		}
	}
	
	public static void Register(FollowObject follow)
	{
		if (Application.isPlaying) FollowObjectSorter.Instance.register(follow);
	}

	public static void Unregister(FollowObject follow) 
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].follow == follow)
			{
				list.RemoveAt(i);
				break;
			}
		}
	}

	public void Update()
	{
		// With no records this stays int.MaxValue and nothing is assigned. Example: distances 9
		// and 4 with ZOrders 5 and 3 give ZOrder 3 to the farther control and 4 to the nearer one.
		var startZOrder = int.MaxValue;

		for (int i = 0; i < list.Count; i++ )
		{
			var rec = list[i];
			rec.distance = this.getDistance(rec.follow);
			if (rec.control.ZOrder < startZOrder) startZOrder = rec.control.ZOrder;
		}

		list.Sort();

		for (int i = 0; i < list.Count; i++)
		{
			var control = list[i].control;
			control.ZOrder = startZOrder++;
		}

	}

	private void register(FollowObject follow)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Registering the same object twice keeps a single record.
			if (list[i].follow == follow) return;
		}

		list.Add(new FollowSortRecord(follow));
	}

	private float getDistance(FollowObject follow)
	{
		// The squared length skips the square root and still gives the same order.
		return (follow.mainCamera.transform.position - follow.attach.transform.position).sqrMagnitude;
	}

}
