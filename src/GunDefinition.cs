/*
 * Keeps the weapon catalogue as one static array of mutable entries shared by every caller, so any
 * change made through these methods is seen by all readers for the rest of the run. Lookups take
 * the first entry whose Name equals the argument exactly. Activate marks owned weapons, and
 * DeactivateByName also removes the weapon's PlayerPrefs key. FullAmmo and AddKlipToAll adjust
 * ammo for entries whose Type is not 10, DefaultStats rewrites each entry's stats from its own
 * GunLevel, and UpgradeByName applies one level's stats to a single named weapon.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GunDefinition {
	public string Name;
	public int Cost;
	/// <summary>
	/// True marks the weapon as owned; AllActivateGuns, AllActivateGunsName and FullAmmo select on
	/// it. In AllGuns only Sword starts true.
	/// </summary>
	public bool Activate;
	public int RechargeNumber;
	/// <summary>
	/// Category number; entries with Type 10, Sword and SwordDiamond in AllGuns, are skipped by
	/// FullAmmo and AddKlipToAll.
	/// </summary>
	public int Type;
	public string Description;
	/// <summary>
	/// Upgrade level, read by DefaultStats and written by UpgradeByName; the switches handle 0, 1
	/// and 2, and no AllGuns entry sets it, so each starts at 0.
	/// </summary>
	public int GunLevel;
	public int BulletsInClip;
	/// <summary>
	/// Ammo total rather than clip size: most level blocks set it to one clip, FullAmmo sets two
	/// clips and AddKlipToAll adds one; Gun shows it divided by 40.
	/// </summary>
	public int BulletsMax;
	public int BulletsNow;
	/// <summary>
	/// Gun shows fire rate as 1 minus this value; every entry here lies between 0.1 and 0.98, which
	/// keeps that slider inside 0 to 1.
	/// </summary>
	public float Pause;
	public int Damage;	
	
	/// <summary>
	/// Entry order has no effect on the owned lists, which sort by Name. DefaultStats does not
	/// restore these literals: at level 0 it sets Sword Damage to 10 and AK47 Cost to 37, against
	/// 25 and 38 here, so a reset changes stats even for weapons never upgraded.
	/// </summary>
	public static GunDefinition[] AllGuns = new GunDefinition[] {
		new GunDefinition() { Name = "Sword", Cost = 7, Activate = true, Type = 10,  BulletsInClip = 1, BulletsMax = 1, BulletsNow = 1, Pause = 0.3f, Damage = 25 },
		new GunDefinition() { Name = "SwordDiamond", Cost = 30, Type = 10,  BulletsInClip = 1, BulletsMax = 1, BulletsNow = 1, Pause = 0.3f, Damage = 45 },
		new GunDefinition() { Name = "AK47", Cost = 38, Type = 3,  BulletsInClip = 30, BulletsMax = 30, BulletsNow = 30, Pause = 0.1f, Damage = 20 },
		new GunDefinition() { Name = "AK47_spec", Cost = 43, Type = 3,  BulletsInClip = 40, BulletsMax = 40, BulletsNow = 40, Pause = 0.1f, Damage = 25 },
		new GunDefinition() { Name = "DesertEagleGold", Cost = 41, Type = 1,  BulletsInClip = 6, BulletsMax = 6, BulletsNow = 6, Pause = 0.9f, Damage = 27 },
		new GunDefinition() { Name = "Glock", Cost = 27, Type = 1,  BulletsInClip = 6, BulletsMax = 24, BulletsNow = 6, Pause = 0.3f, Damage = 15 },
		new GunDefinition() { Name = "Grenade_Launcher", Cost = 100, Type = 8,  BulletsInClip = 10, BulletsMax = 10, BulletsNow = 10, Pause = 0.8f, Damage = 25 },
		new GunDefinition() { Name = "Hellfire", Cost = 100, Type = 7,  BulletsInClip = 100, BulletsMax = 100, BulletsNow = 100, Pause = 0.1f, Damage = 8 },
		new GunDefinition() { Name = "M16_spec", Cost = 32, Type = 3,  BulletsInClip = 30, BulletsMax = 30, BulletsNow = 30, Pause = 0.1f, Damage = 17 },
		new GunDefinition() { Name = "Rocket_Launcher_BMFG", Cost = 70, Type = 5,  BulletsInClip = 1, BulletsMax = 1, BulletsNow = 1, Pause = 0.98f, Damage = 100 },
		new GunDefinition() { Name = "SniperStrong", Cost = 99, Type = 4,  BulletsInClip = 1, BulletsMax = 10, BulletsNow = 1, Pause = 0.1f, Damage = 100 },
		new GunDefinition() { Name = "SPAS", Cost = 35, Type = 2,  BulletsInClip = 5, BulletsMax = 5, BulletsNow = 5, Pause = 0.4f, Damage = 7 },
		new GunDefinition() { Name = "Frag_Grenade", Cost = 10, Type = 6,  BulletsInClip = 1, BulletsMax = 2, BulletsNow = 1, Pause = 0.5f, Damage = 100 },
		new GunDefinition() { Name = "SmokeGrenade", Cost = 8, Type = 6,  BulletsInClip = 1, BulletsMax = 2, BulletsNow = 1, Pause = 0.5f, Damage = 10 },
		new GunDefinition() { Name = "Flashbang", Cost = 8, Type = 6,  BulletsInClip = 1, BulletsMax = 2, BulletsNow = 1, Pause = 0.5f, Damage = 20 },
	};
	
	/// <summary>
	/// Returns null when no entry's Name equals the argument; the == comparison is ordinal and
	/// case-sensitive, so "ak47" finds nothing.
	/// </summary>
	internal static GunDefinition FindByName(string Name) 
	{
		return AllGuns.FirstOrDefault(g => g.Name == Name);
	}
	
	/// <summary>
	/// Unknown names are ignored, and only the in-memory flag changes; nothing is written to
	/// PlayerPrefs here, while Gun saves ownership itself with PlayerPrefs.SetInt.
	/// </summary>
	internal static void ActivateByName(string Name) 
	{
		GunDefinition gun = AllGuns.FirstOrDefault(g => g.Name == Name);
		
		if(gun != null)
			gun.Activate = true;
	}
	
	/// <summary>
	/// Clears ownership in memory and deletes the PlayerPrefs key, so Gun.Awake, which treats that
	/// key as ownership, will not reactivate the weapon on the next run. An unknown name deletes
	/// nothing.
	/// </summary>
	internal static void DeactivateByName(string Name) 
	{
		GunDefinition gun = AllGuns.FirstOrDefault(g => g.Name == Name);
		
		if(gun != null) 
		{
			gun.Activate = false;
			PlayerPrefs.DeleteKey(Name);
		}
	}
	
	/// <summary>
	/// Refills owned entries whose Type is not 10: current ammo becomes one clip and the total
	/// becomes two clips, whatever it was before. An owned Glock with clip 6 and total 24 ends at 6
	/// and 12.
	/// </summary>
	internal static void FullAmmo()
	{
		GunDefinition[] activatedGuns = AllGuns.Where(g => g.Activate == true).ToArray<GunDefinition>();
		for(int i=0; i<activatedGuns.Length; ++i){
			if(activatedGuns[i].Type != 10) {
				activatedGuns[i].BulletsNow = activatedGuns[i].BulletsInClip;
				activatedGuns[i].BulletsMax = activatedGuns[i].BulletsInClip*2;
			}
		}
	}
	
	/// <summary>
	/// Rewrites each entry from its own GunLevel instead of zeroing the level, so an upgraded
	/// weapon keeps its level and receives that level's stats here. Activate, Pause and Type are
	/// untouched, and level-2 blocks set no Cost, so the price carried in from before stays. A
	/// GunLevel outside 0 to 2 matches no inner case; only the trailing ammo lines run, where a
	/// case has them.
	/// </summary>
	public static void DefaultStats()
	{
		foreach(GunDefinition gun in AllGuns) {
			switch(gun.Name) {
			// Both sword cases set all three ammo fields inside each level block, with no shared
			// lines after the inner switch.
			case "Sword":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 7;
					gun.BulletsMax = 1;
					gun.BulletsNow = 1;
					gun.Damage = 10;
					gun.BulletsInClip = 1;
					break;
				case 1:
					gun.Cost = 38;
					gun.Damage = 15;
					gun.BulletsInClip = 1;
					gun.BulletsMax = 1;
					gun.BulletsNow = 1;
					break;
				case 2:
					gun.Damage = 18;
					gun.BulletsInClip = 1;
					gun.BulletsMax = 1;
					gun.BulletsNow = 1;
					break;
				}
				break;
			case "SwordDiamond":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 20;
					gun.BulletsMax = 1;
					gun.BulletsNow = 1;
					gun.Damage = 40;
					gun.BulletsInClip = 1;
					break;
				case 1:
					gun.Cost = 38;
					gun.Damage = 15;
					gun.BulletsInClip = 1;
					gun.BulletsMax = 1;
					gun.BulletsNow = 1;
					break;
				case 2:
					gun.Damage = 18;
					gun.BulletsInClip = 1;
					gun.BulletsMax = 1;
					gun.BulletsNow = 1;
					break;
				}
				break;
			case "AK47":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 37;
					gun.BulletsInClip = 30;
					gun.Damage = 20;
					break;
				case 1:
					gun.Cost = 26;
					gun.Damage = 20;
					gun.BulletsInClip = 33;
					break;
				case 2:
					gun.Damage = 24;
					gun.BulletsInClip = 35;
					break;
				}
				// Shared by every level of this case: ammo is reset to exactly one clip, e.g.
				// level 1 gives BulletsMax and BulletsNow 33.
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case "AK47_spec":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 45;
					gun.Damage = 25;
					gun.BulletsInClip = 40;
					break;
				case 1:
					gun.Cost = 33;
					gun.Damage = 25;
					gun.BulletsInClip = 40;
					break;
				case 2:
					gun.Damage = 42;
					gun.BulletsInClip = 40;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case "DesertEagleRegular":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 23;
					gun.Damage = 20;
					gun.BulletsInClip = 6;
					break;
				case 1:
					gun.Cost = 17;
					gun.Damage = 20;
					gun.BulletsInClip = 7;
					break;
				case 2:
					gun.Damage = 24;
					gun.BulletsInClip = 8;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case "DesertEagleGold":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 32;
					gun.Damage = 27;
					gun.BulletsInClip = 7;
					break;
				case 1:
					gun.Cost = 23;
					gun.Damage = 27;
					gun.BulletsInClip = 8;
					break;
				case 2:
					gun.Damage = 32;
					gun.BulletsInClip = 9;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			// Glock alone carries a total above one clip: 24 with 6 loaded at level 0, then two
			// clips (14, 16) with one loaded at levels 1 and 2.
			case "Glock":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 27;
					gun.BulletsMax = 24;
					gun.BulletsNow = 6;
					gun.Damage = 15;
					gun.BulletsInClip = 6;
					break;
				case 1:
					gun.Cost = 38;
					gun.Damage = 15;
					gun.BulletsInClip = 7;
					gun.BulletsMax = 14;
					gun.BulletsNow = 7;
					break;
				case 2:
					gun.Damage = 18;
					gun.BulletsInClip = 8;
					gun.BulletsMax = 16;
					gun.BulletsNow = 8;
					break;
				}
				break;
			// Level 0 sets ammo inside its block too, but the trailing lines then set both to the
			// clip again, 10 here.
			case "Grenade_Launcher":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 95;
					gun.BulletsMax = 10;
					gun.BulletsNow = 10;
					gun.Damage = 22;
					gun.BulletsInClip = 10;
					break;
				case 1:
					gun.Cost = 34;
					gun.Damage = 22;
					gun.BulletsInClip = 11;
					break;
				case 2:
					gun.Damage = 34;
					gun.BulletsInClip = 12;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			// Gun pins its ammo slider to 1 for this weapon; its /40 scale would give 2.5 or more
			// with these clips.
			case "Hellfire":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 109;
					gun.Damage = 8;
					gun.BulletsInClip = 100;
					break;
				case 1:
					gun.Cost = 39;
					gun.Damage = 8;
					gun.BulletsInClip = 150;
					break;
				case 2:
					gun.Damage = 10;
					gun.BulletsInClip = 200;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case "M16_spec":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 36;
					gun.Damage = 17;
					gun.BulletsInClip = 30;
					break;
				case 1:
					gun.Cost = 26;
					gun.Damage = 17;
					gun.BulletsInClip = 33;
					break;
				case 2:
					gun.Damage = 22;
					gun.BulletsInClip = 35;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			// Levels 1 and 2 leave Cost unchanged and level 2 leaves Damage too, so those values
			// come from whatever ran before.
			case "Rocket_Launcher_BMFG":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 112;
					gun.Damage = 100;
					gun.BulletsInClip = 1;
					break;
				case 1:
					gun.Damage = 100;
					gun.BulletsInClip = 1;
					break;
				case 2:
					gun.BulletsInClip = 1;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case "Shotgun":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 37;
					gun.Damage = 6;
					gun.BulletsInClip = 6;
					break;
				case 1:
					gun.Cost = 26;
					gun.Damage = 6;
					gun.BulletsInClip = 7;
					break;
				case 2:
					gun.Damage = 7;
					gun.BulletsInClip = 8;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			// Level 0 here gives Damage 110 and a five-round clip, against 100 and a one-round
			// clip with total 10 in AllGuns.
			case "SniperStrong":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 100;
					gun.Damage = 110;
					gun.BulletsInClip = 5;
					break;
				case 1:
					gun.Damage = 110;
					gun.BulletsInClip = 6;
					break;
				case 2:
					gun.BulletsInClip = 7;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case "SniperWeak":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 49;
					gun.Damage = 33;
					gun.BulletsInClip = 10;
					break;
				case 1:
					gun.Cost = 30;
					gun.Damage = 33;
					gun.BulletsInClip = 11;
					break;
				case 2:
					gun.Damage = 40;
					gun.BulletsInClip = 12;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case "SPAS":
				switch(gun.GunLevel) {
				case 0:
					gun.Cost = 49;
					gun.Damage = 7;
					gun.BulletsInClip = 5;
					break;
				case 1:
					gun.Cost = 31;
					gun.Damage = 7;
					gun.BulletsInClip = 6;
					break;
				case 2:
					gun.Damage = 8;
					gun.BulletsInClip = 7;
					break;
				}
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			}
		}
	}
	
	/// <summary>
	/// Adds one clip to the total of every entry whose Type is not 10, owned or not, with no cap;
	/// AK47 at 30 total goes to 60, and each further call adds another 30.
	/// </summary>
	public static void AddKlipToAll()
	{
		foreach(GunDefinition gun in AllGuns) {
			if(gun.Type != 10) {
				gun.BulletsMax = gun.BulletsMax + gun.BulletsInClip;
			}
		}
	}
	
	/// <summary>
	/// Only calls DefaultStats, so levels and Activate flags survive a reset.
	/// </summary>
	public static void ResetAllStates()
	{
		DefaultStats();
	}
	
	/// <summary>
	/// Builds a new list on each call, sorted with the default string comparer, but its items are
	/// the shared AllGuns objects, so edits through the list change the catalogue.
	/// </summary>
	internal static List<GunDefinition> AllActivateGuns()
	{
		return AllGuns.Where(g => g.Activate == true).OrderBy(g => g.Name).ToList();
	}
	
	/// <summary>
	/// Owned names sorted by name, in the order of AllActivateGuns, so an index into one list
	/// matches the other.
	/// </summary>
	internal static List<string> AllActivateGunsName()
	{
		return AllGuns.Where(g => g.Activate).OrderBy(g => g.Name).Select(n => n.Name).ToList();
	}
	
	/// <summary>
	/// Applies the stats of one level to the named weapon. GunLevel is written only by levels 1 and
	/// 2, except for Grenade_Launcher level 0, so a level-0 call leaves the current GunLevel in
	/// place. A name missing from AllGuns has nothing to upgrade and changes nothing. A level
	/// outside 0 to 2 still resets ammo to one clip where a trailing block exists.
	/// </summary>
	internal static void UpgradeByName(string name, int gunLevel) {
		// FindByName and the case labels both compare name exactly, so its casing must match the
		// catalogue.
		GunDefinition gun = FindByName(name);
		if(gun == null)
			return;
		switch(name) {
		case "Sword":
			switch(gunLevel) {
			case 0:
				gun.Cost = 38;
				gun.BulletsMax = 1;
				gun.BulletsNow = 1;
				gun.Damage = 15;
				gun.BulletsInClip = 1;
				break;
			case 1:
				gun.Cost = 38;
				gun.GunLevel = gunLevel;
				gun.Damage = 20;
				gun.BulletsInClip = 1;
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 26;
				gun.BulletsInClip = 1;
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			}
			break;
		case "SwordDiamond":
			switch(gunLevel) {
			case 0:
				gun.Cost = 20;
				gun.BulletsMax = 1;
				gun.BulletsNow = 1;
				gun.Damage = 40;
				gun.BulletsInClip = 1;
				break;
			case 1:
				gun.Cost = 38;
				gun.GunLevel = gunLevel;
				gun.Damage = 20;
				gun.BulletsInClip = 1;
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 26;
				gun.BulletsInClip = 1;
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			}
			break;
		// E.g. UpgradeByName("AK47", 1) sets Cost 26, GunLevel 1, Damage 26 and a 33-round clip;
		// the lines after the inner switch then set BulletsMax and BulletsNow to 33.
		case "AK47":
			switch(gunLevel) {
			case 0:
				// Level-0 costs here differ from DefaultStats, 52 against 37 for AK47, so the
				// price Gun.Start shows depends on which of the two ran last.
				gun.Cost = 52;
				gun.BulletsInClip = 30;
				gun.Damage = 20;
				break;
			case 1:
				gun.Cost = 26;
				gun.GunLevel = gunLevel;
				gun.Damage = 26;
				gun.BulletsInClip = 33;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 34;
				gun.BulletsInClip = 35;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "AK47_spec":
			switch(gunLevel) {
			case 0:
				gun.Cost = 65;
				gun.Damage = 25;
				gun.BulletsInClip = 40;
				break;
			case 1:
				gun.Cost = 33;
				gun.GunLevel = gunLevel;
				gun.Damage = 33;
				gun.BulletsInClip = 40;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 42;
				gun.BulletsInClip = 40;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "DesertEagleRegular":
			switch(gunLevel) {
			case 0:
				gun.Cost = 33;
				gun.Damage = 20;
				gun.BulletsInClip = 6;
				break;
			case 1:
				gun.Cost = 17;
				gun.GunLevel = gunLevel;
				gun.Damage = 26;
				gun.BulletsInClip = 7;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 34;
				gun.BulletsInClip = 8;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "DesertEagleGold":
			switch(gunLevel) {
			case 0:
				gun.Cost = 46;
				gun.Damage = 27;
				gun.BulletsInClip = 7;
				break;
			case 1:
				gun.Cost = 23;
				gun.GunLevel = gunLevel;
				gun.Damage = 35;
				gun.BulletsInClip = 8;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 46;
				gun.BulletsInClip = 9;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		// Unlike DefaultStats, levels 1 and 2 here set the total to a single clip (7, 8); level 0
		// restores the 24-round total with 6 loaded.
		case "Glock":
			switch(gunLevel) {
			case 0:
				gun.Cost = 38;
				gun.BulletsMax = 24;
				gun.BulletsNow = 6;
				gun.Damage = 15;
				gun.BulletsInClip = 6;
				break;
			case 1:
				gun.Cost = 38;
				gun.GunLevel = gunLevel;
				gun.Damage = 20;
				gun.BulletsInClip = 7;
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 26;
				gun.BulletsInClip = 8;
				gun.BulletsMax = gun.BulletsInClip;
				gun.BulletsNow = gun.BulletsInClip;
				break;
			}
			break;
		// Level 0 sets ammo inside its block, and the shared lines after the inner switch set both
		// to the 10-round clip again.
		case "Grenade_Launcher":
			switch(gunLevel) {
			case 0:
				gun.Cost = 135;
				gun.GunLevel = gunLevel;
				gun.BulletsMax = 10;
				gun.BulletsNow = 10;
				gun.Damage = 22;
				gun.BulletsInClip = 10;
				break;
			case 1:
				gun.Cost = 34;
				gun.GunLevel = gunLevel;
				gun.Damage = 29;
				gun.BulletsInClip = 11;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 37;
				gun.BulletsInClip = 12;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		// Level 0 here prices Hellfire at 33, well below the 109 DefaultStats gives and the 100 in
		// AllGuns.
		case "Hellfire":
			switch(gunLevel) {
			case 0:
				gun.Cost = 33;
				gun.Damage = 8;
				gun.BulletsInClip = 100;
				break;
			case 1:
				gun.Cost = 39;
				gun.GunLevel = gunLevel;
				gun.Damage = 10;
				gun.BulletsInClip = 150;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 14;
				gun.BulletsInClip = 200;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "M16_spec":
			switch(gunLevel) {
			case 0:
				gun.Cost = 52;
				gun.Damage = 17;
				gun.BulletsInClip = 30;
				break;
			case 1:
				gun.Cost = 26;
				gun.GunLevel = gunLevel;
				gun.Damage = 22;
				gun.BulletsInClip = 33;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 29;
				gun.BulletsInClip = 35;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		// Level 2 changes only GunLevel and clip size, so Cost and Damage carry over from earlier
		// calls.
		case "Rocket_Launcher_BMFG":
			switch(gunLevel) {
			case 0:
				gun.Cost = 160;
				gun.Damage = 100;
				gun.BulletsInClip = 1;
				break;
			case 1:
				gun.GunLevel = gunLevel;
				gun.Damage = 100;
				gun.BulletsInClip = 1;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.BulletsInClip = 1;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "Shotgun":
			switch(gunLevel) {
			case 0:
				gun.Cost = 52;
				gun.Damage = 6;
				gun.BulletsInClip = 6;
				break;
			case 1:
				gun.Cost = 26;
				gun.GunLevel = gunLevel;
				gun.Damage = 8;
				gun.BulletsInClip = 7;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 10;
				gun.BulletsInClip = 8;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "SniperStrong":
			switch(gunLevel) {
			case 0:
				gun.Cost = 140;
				gun.Damage = 110;
				gun.BulletsInClip = 5;
				break;
			case 1:
				gun.GunLevel = gunLevel;
				gun.Damage = 110;
				gun.BulletsInClip = 6;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.BulletsInClip = 7;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "SniperWeak":
			switch(gunLevel) {
			case 0:
				gun.Cost = 70;
				gun.Damage = 33;
				gun.BulletsInClip = 10;
				break;
			case 1:
				gun.Cost = 30;
				gun.GunLevel = gunLevel;
				gun.Damage = 43;
				gun.BulletsInClip = 11;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 56;
				gun.BulletsInClip = 12;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		case "SPAS":
			switch(gunLevel) {
			case 0:
				gun.Cost = 70;
				gun.Damage = 7;
				gun.BulletsInClip = 5;
				break;
			case 1:
				gun.Cost = 31;
				gun.GunLevel = gunLevel;
				gun.Damage = 9;
				gun.BulletsInClip = 6;
				break;
			case 2:
				gun.GunLevel = gunLevel;
				gun.Damage = 12;
				gun.BulletsInClip = 7;
				break;
			}
			gun.BulletsMax = gun.BulletsInClip;
			gun.BulletsNow = gun.BulletsInClip;
			break;
		}
	}
}
