/*
 * Tracks a pooled monster's health, mirrors it on a pooled dfProgressBar, and runs the death
 * sequence that returns the monster to the Monsters pool and drops a supplement. Damage comes
 * through GetDamaged: from lava ticks, from standing inside both a WallLeft and a WallRight
 * trigger, or from other callers. SetProgressBar must run after each spawn, since it attaches a
 * bar and resets health, the Death animation speed and the lava flag. Despawn is a 250-second
 * timeout that returns the monster without the death animation.
 */
using UnityEngine;
using System.Collections;
public class EnemyHp : MonoBehaviour {

	public int health = 100;
	private GameManager gManager;
	private EnemyAI enemyAI;
	private dfProgressBar progressBar;
	public dfProgressBar ProgressBar{ 
		get { return progressBar; } 
		set { progressBar = value; } 
	}

	private bool startedLavaCorutine = false;
	
	/// <summary>
	/// Setting the value updates the bar and, at 0 or below, calls Die only if EnemyAI is not
	/// already marked destroyed, so hits during the death animation don't restart it.
	/// </summary>
	public int Health
	{
		get
		{
			return health;
		}
		set
		{
			health = value;
			if(progressBar != null){
				progressBar.Value = health;
			}
			if(health <= 0)
			{
				if(!enemyAI.destroyed)
				{
					Die();
				}
			}
			
		}
	}

	void Start(){
		if(gManager == null){
			gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		}
		enemyAI = gameObject.GetComponent<EnemyAI>();
	}

	public bool left = false;
	public bool right = false;

	void Update(){
		// Both flags together deal 120 per frame, more than the 100 a fresh spawn has, so one
		// frame takes it to -20 and kills it.
		if(left && right){
			GetDamaged(120);
		}
	}


	public void GetDamaged(int damage){
		Health-=damage;
		enemyAI.ApplyDamage();
	}

	public void DeathByLava(){
		enemyAI.destroyed = true;
		StartCoroutine(DoDieingAnimation("Death"));
	}

	void Die(){
		enemyAI.destroyed = true;
		StartCoroutine(DoDieingAnimation("Death"));
	}

	IEnumerator DoDieingAnimation(string animationName)
	{
		animation.Play(animationName);
		yield return new WaitForSeconds(animation[animationName].length);
		StartCoroutine("MonsterDieing");
	}
	
	IEnumerator MonsterDieing()
	{
		// The reversed speed is set back to 1 by SetProgressBar on the next spawn.
		animation["Death"].speed = -1;
		animation["Death"].time = 0;
		DeActivateProgresBar();
		yield return new WaitForSeconds(0.1f);

		enemyAI.ResetMe();
		// Resetting to 100 here can't call Die, since the value is above 0.
		Health = 100;
		PoolManager.Pools["Monsters"].Despawn(gameObject);
		// The supplement appears one unit above the monster's position.
		PoolManager.Pools["Suplements"].Spawn(gManager.suplements[1], new Vector3(transform.position.x,transform.position.y + 1,transform.position.z), Quaternion.identity);
	}

	public void TurnOffRenderer(){
		gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
	}

	public void TurnOnRenderer(){
		if(gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled == false){
			gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		}
	}

	public void SetProgressBar(){
		if(gManager == null){
			gManager = FindObjectOfType(typeof(GameManager)) as GameManager;	
		}
		GameObject progres = PoolManager.Pools["ProgressBars"].Spawn(gManager.progressBar, new Vector3(0,0,0), Quaternion.identity);
		var recipient = progres.GetComponent<dfFollowObject>();
		if(recipient != null)
		{
			recipient.attach = transform.gameObject;
			recipient.transform.parent = gManager.GUI.transform;
			recipient.enabled = true;
			// The bar's height above the monster depends on NameOfTheMob; an empty name matches no
			// case and leaves the offset as the pooled bar had it.
			switch(NameOfTheMob()){
			case "Pauk":
				recipient.offset = new Vector3(0,1.6f,0);
				break;
			case "DarkMan":
				recipient.offset = new Vector3(0,6.05f,0);
				break;
			case "yeti":
				recipient.offset = new Vector3(0,2.8f,0);
				break;
			case "zombie":
				recipient.offset = new Vector3(0,2.1f,0);
				break;
			}
			progressBar = progres.GetComponent<dfProgressBar>();
		}
		Health = 100;
		animation["Death"].speed = 1;		
		// A lava coroutine stopped by the last despawn leaves the flag set; the new spawn starts clear.
		startedLavaCorutine = false;
	}

	public void DeActivateProgresBar(){
		if(progressBar != null)
		{
			PoolManager.Pools["ProgressBars"].Despawn(progressBar.transform.gameObject);
			var recipient = progressBar.transform.GetComponent<dfFollowObject>();
			if(recipient != null)
			{
				recipient.attach = null;
			}
		}
	}

	/// <summary>
	/// Checks the object's name for Pauk, DarkMan, yeti and zombie in that order and returns the
	/// first contained one, or an empty string after logging if none match.
	/// </summary>
	public string NameOfTheMob(){
		string imeMoba = string.Empty;
		if(gameObject.name.Contains("Pauk")){
			imeMoba = "Pauk";
		}
		else if(gameObject.name.Contains("DarkMan")){
			imeMoba = "DarkMan";
		}
		else if(gameObject.name.Contains("yeti")){
			imeMoba = "yeti";
		}
		else if(gameObject.name.Contains("zombie")){
			imeMoba = "zombie";
		}
		else{
			Debug.Log("Nema monstera sa takvim imenom");
		}
		return imeMoba;
	}

	IEnumerator Despawn(){
		// Despawns 250 seconds after spawning, whatever the monster's state, reset as a dead one is.
		yield return new WaitForSeconds(250);
		DeActivateProgresBar();
		enemyAI.ResetMe();
		PoolManager.Pools["Monsters"].Despawn(gameObject);
		StopCoroutine("Despawn");
	}

	public void DmGByLava(){
		// The flag keeps repeated calls while in lava from starting more than one LavaDmg loop;
		// StopDmgByLava stops it by name.
		if(!startedLavaCorutine){
			Debug.Log("Startovao sam corutinu");
			StartCoroutine("LavaDmg");
			startedLavaCorutine = true;
		}
	}

	public void StopDmgByLava(){
		if(startedLavaCorutine){
			Debug.Log("Zaustavio sam corutinu");
			StopCoroutine("LavaDmg");
			startedLavaCorutine = false;
		}
	}

	IEnumerator LavaDmg(){
		// Damage lands at once and then every second, so 5 per tick takes a 100-health monster to
		// 0 on the 20th hit, 19 seconds after entering.
		GetDamaged(5);
		while(true){
			yield return new WaitForSeconds(1);
			GetDamaged(5);
		}
	}

	/// <summary>
	/// Update reads these flags; only a monster inside both walls at once takes wall damage.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.tag == "WallLeft"){
			left = true;
		}
		if(other.tag == "WallRight"){
			right = true;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.tag == "WallLeft"){
			left = false;
		}
		if(other.tag == "WallRight"){
			right = false;
		}
	}
}
