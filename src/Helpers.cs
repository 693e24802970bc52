/*
 * Static helpers shared across scenes: Random.Range wrappers, static slots for scene objects that
 * one script sets and others read, grenade counts kept in PlayerPrefs, and a once-per-day prize
 * check based on a stored timestamp.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Text;

public static class Helpers
{
	/// <summary>
	/// Unity's int overload excludes max, so RandomNumber(1, 4) gives 1, 2 or 3.
	/// </summary>
	static public int RandomNumber(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}
	
	static public float RandomNumber(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}
	
	static private GameObject shooter;

	static public void SetShooter(GameObject avatar)
	{
		shooter = avatar;
	}

	/// <summary>
	/// Unknown names are ignored. Zero is stored as -1 so the getters can tell an empty stock from
	/// a missing key.
	/// </summary>
	public static void SetBomb(String name, int i)
	{
		if (i==0)
		{
			i=-1;
		}
		switch (name)
		{
			case "Flashbang":
				PlayerPrefs.SetInt("Flashbang", i);
				break;
			case "SmokeGrenade":
				PlayerPrefs.SetInt("SmokeGrenade", i);
				break;
			case "Frag_Grenade":
				PlayerPrefs.SetInt("Frag_Grenade", i);
				break;
		}
	}
	
	static public void SetFlashbang(int i)
	{
		if (i==0)
		{
			i=-1;
		}
		PlayerPrefs.SetInt("Flashbang", i);
	}
	
	static public void SetSmokeGrenade(int i)
	{
		if (i==0)
		{
			i=-1;
		}
		PlayerPrefs.SetInt("SmokeGrenade", i);
	}
	
	static public void SetFragGrenade(int i)
	{
		if (i==0)
		{
			i=-1;
		}
		PlayerPrefs.SetInt("Frag_Grenade", i);
	}
	
	/// <summary>
	/// A missing key reads as 0 and gives the default of 3, while a stored -1 gives 0. The two
	/// getters below use the same scheme.
	/// </summary>
	static public int GetFlashbang()
	{
		int i = PlayerPrefs.GetInt("Flashbang");
		if( i == 0 ){
			i=3;
		}
		if (i==-1)
		{
		 	i=0;
		}
		return i;
	}
	
	static public int GetSmokeGrenade()
	{
		int i = PlayerPrefs.GetInt("SmokeGrenade");
		if( i == 0 ){
			i=3;
		}
		if (i==-1)
		{
		 	i=0;
		}
		return i;
	}
	
	static public int GetFragGrenade()
	{
		int i = PlayerPrefs.GetInt("Frag_Grenade");
		if( i == 0 ){
			i=3;
		}
		if (i==-1)
		{
		 	i=0;
		}
		return i;
	}
	
	static public GameObject GetShooter()
	{
		return shooter;
	}
	
	static private GameObject mainCameraGO;
	
	static public void SetMainCameraGO(GameObject kamera){
		mainCameraGO = kamera;
	}
	
	static public GameObject GetMainCameraGO(){
		return mainCameraGO;
	}
	
	static private GameObject weaponPoz;
	
	static public GameObject WeaponPoz{
		set{
			weaponPoz = value;
		}
		get{
			return weaponPoz;
		}
	}
	
	static private Camera mainCamera;
	
	static public void SetMainCamera(Camera main){
		mainCamera = main;
	}
	
	static public Camera GetMainCamera(){
		return mainCamera;
	}
	
	static public void SetDateTime()
	{
		PlayerPrefs.SetString("lastPlayedDateTime", System.DateTime.Now.ToString());
	}
	
	/// <summary>
	/// Returns DAILY_PLAYER_PRIZE if the stored date differs from today's date, whether earlier or
	/// later. With nothing stored it returns 0.
	/// </summary>
	static public int CheckDateTime()
	{
		int money = 0;
		//get the current time (now)
		DateTime now = System.DateTime.Now;
		//load the last time player played from storage
		string dtlp = PlayerPrefs.GetString("lastPlayedDateTime");
		if( dtlp != string.Empty ){
			// we have stored string to check against, so convert it to DateTime obj
			if(System.Convert.ToDateTime(dtlp).Date != now.Date){
				money = Constants.DAILY_PLAYER_PRIZE;
			}
		}
		// This runs on every call, so a second call on the same day returns 0.
		SetDateTime();
		return money;
	}
}
