/*
 * Tracks player health, mirrors it to a progress bar and reports hits and death to the
 * GameManager. Damage comes from touching both side walls at once or from a repeating lava
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : MonoBehaviour {
	[HideInInspector]
	public GameManager gManager;

	public dfProgressBar progressBar;

	public int health=100;
	int avatarSkin;
	SkinnedMeshRenderer avatarLook;	

	public Transform enemy;

	public bool left;
	public bool right;

	bool startedLavaCorutine;
	
	public dfProgressBar ProgressBar{
		get{return progressBar;}
		set{ progressBar = value;}
	}
		
	/// <summary>
	/// Every write also pushes the value to the bar, so changes must go through this property
	/// rather than the field.
	/// </summary>
	public int Health {
		get {return health;}
		set{ health = value;
			if(ProgressBar != null)
			{
				ProgressBar.Value=health;	
			}
		}
	}
	
	void Awake(){
		avatarSkin=PlayerPrefs.GetInt("AvatarSkin");
	}

	void Start () {
	gManager=FindObjectOfType(typeof (GameManager)) as GameManager;
    progressBar=GameObject.Find("Health").GetComponent<dfProgressBar>();
	Health=100;
	}
	void Update(){
		///da bude dmg od udaranja u zid
		if(left && right) {
			// Touching both wall triggers at once deals 100 per frame; GetDamaged does nothing
			// once health reaches zero.
			GetDamaged(100);
		}
	}
	
	void GetDamaged(int damage){
		// Ignores hits once dead, so IamDead is reported only by the hit that crosses zero; for
		// example, 5 health minus 100 gives -95.
		if(Health>0 && !gManager.iAmDead)
		{
			Health-=damage;
			gManager.ShowHitted();
			if(Health<=0)
			{
			gManager.IamDead();
			}
		}
	}

	public void DmGByLava(){
		// The flag keeps repeated calls from starting a second coroutine.
		if(!startedLavaCorutine){
			Debug.Log("Startovao sam corutinu");	
			StartCoroutine("LavaDmg");
			startedLavaCorutine=true;
		}
	}
	
	public void StopDmgByLava(){
		if(startedLavaCorutine){
			Debug.Log("Zaustavio sam corutinu");	
			StopCoroutine("LavaDmg");
			startedLavaCorutine=false;
		}	
	}

	IEnumerator LavaDmg(){
		// Deals 5 immediately, then 5 each second until StopDmgByLava stops it.
		GetDamaged(5);
		while(true)
		{
			yield return new WaitForSeconds(1.0f);
			GetDamaged(5);
		}	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag=="WallLeft")
			left=true;
		if(other.tag=="WallRight")
			right=true;
	}
	
	void OnTriggerExit(Collider other){
		if(other.tag=="WallLeft")
			left=false;
		if(other.tag=="WallRight")
			right=false;
	}
}
