/*
 * Builds one panel per active gun inside the scroller panel, using each gun's name as the
 * background sprite, and keeps the coverflow selection, GameManager's current gun and the ammo
 * label in step. The scroll wheel, the comma and period keys, and WeaponIndexPlus/WeaponIndexMinus
 * each move the selection by one index and stay within the list's bounds. AddGunToScroller
 * rebuilds the panels from the current active list. Every path ends in WeaponSelected, which
 * relies on a coverflow index being the same as the gun's position in glist.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScrollerGuns : MonoBehaviour {

	public Coverflow cover;
	private GameManager gManager;
	/// <summary>
	/// Filled from GunDefinition.AllActivateGuns in Start and in AddGunToScroller; its order sets
	/// the coverflow index of each gun.
	/// </summary>
	List<GunDefinition> glist;
	public dfLabel labelGunName;
	dfPanel scrollerPanel;

	// Use this for initialization
	void Start () 
	{
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		scrollerPanel = transform.GetComponent<dfPanel>();
		glist = GunDefinition.AllActivateGuns();
		for (int i = 0; i < glist.Count; i++)
		{
			dfPanel label = scrollerPanel.AddControl<dfPanel>();
			label.Size = new Vector2(130,40);
			label.BackgroundSprite = glist[i].Name;
			label.name = glist[i].Name;
		}
		if (glist.Count == 1)
		{
			GunDefinition gun = glist[0];
			gManager.GunDefinition = gun;
			labelGunName.Text = gun.BulletsNow + "/" + gun.BulletsMax;
		}
		// Applies the coverflow's current index, so at least one active gun must exist, because
		// WeaponSelected indexes glist.
		WeaponSelected(null,cover.SelectedIndex);
	}

	void Update () 
	{
		// Scrolling down or pressing comma moves to the next higher index. With 3 guns, index 2
		// stays at 2 because 3 > 3 is false.
		if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKeyDown(KeyCode.Comma)) // back
		{
			int ci = cover.SelectedIndex;
			if (glist.Count > ci+1)
			{
				WeaponSelected(null,ci+1);
			}
		}
		else if ( Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKeyDown(KeyCode.Period)) // forward
		{
			int ci = cover.SelectedIndex;
			if (ci-1 >= 0)
			{
				WeaponSelected(null,ci-1);
			}
		}
	}

	public void AddGunToScroller(GunDefinition gun)
	{
		// Always removes element 0, because each removal shifts the rest down. DestroyImmediate
		// removes the objects within this call, so the new panels go into an empty panel.
		while (scrollerPanel.Controls.Count > 0)
		{
			dfControl cntrl = scrollerPanel.Controls[0];
			scrollerPanel.RemoveControl(cntrl);
			DestroyImmediate(cntrl.gameObject);
		}
		glist.Clear();
		glist = GunDefinition.AllActivateGuns();
		for (int i = 0; i < glist.Count; i++)
		{
			dfPanel label = scrollerPanel.AddControl<dfPanel>();
			label.Size = new Vector2(130,40);
			label.BackgroundSprite = glist[i].Name;
			label.name = glist[i].Name;
		}
		// Reselects the coverflow's current index so that GameManager and the label match the
		// rebuilt list.
		WeaponSelected(null,cover.SelectedIndex);
	}

	/// <summary>
	/// Same bounded step as the scroll-down branch in Update, for callers outside the input loop.
	/// </summary>
	public void WeaponIndexPlus()
	{
		int ci = cover.SelectedIndex;
		if (glist.Count > ci+1)
		{
			WeaponSelected(null,ci+1);
		}
	}

	public void WeaponIndexMinus()
	{
		int ci = cover.SelectedIndex;
		if (ci-1 >= 0)
		{
			WeaponSelected(null,ci-1);
		}
	}

	// A coverflow sends a WeaponSelected() event any time a new
	// child element is brought front and center in the control.
	public void WeaponSelected( object sender, int weaponIndex )
	{
		// Weapon index in the coverflow matches the index of the weapons
		// member variable. Use that to switch the current weapon.
		GunDefinition gun = glist[weaponIndex];

		// weaponIndex must lie in 0..glist.Count-1. The coverflow, GameManager and label are all
		// set from that one gun.
		gManager.GunDefinition = gun;
		cover.SelectedIndex = weaponIndex;
		labelGunName.Text = gun.BulletsNow + "/" + gun.BulletsMax;
	}
}
