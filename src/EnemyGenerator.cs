/*
 * Spawns two pooled monsters beside this object on each SpawnMonster call, gives each this
 * object's first two children as patrol spots, then blocks spawning for 120 seconds. The flags
 * choose the monster: darkMan picks monsters[4], otherwise spider picks monsters[1], otherwise
 * Helpers.RandomNumber(0, 3) picks an entry. A trigger child calls SpawnMonster and checks
 * cantRespawn first.
 */
using UnityEngine;
using System.Collections;

public class EnemyGenerator : MonoBehaviour {
	private GameManager gManager;
	public bool cantRespawn = false;
	public bool darkMan = false;
	public bool spider = false;
	private bool spawnedOne = false;
	Vector3 spawningSpot = Vector3.zero;
	// Use this for initialization
	void Start () {
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	public void SpawnMonster(){
		for (int i = 0; i < 2; i++) {
			// Pass 0 spawns at (+1, 0, +1) from this transform and pass 1 at (-1, 0, -1);
			// spawnedOne is set after pass 0 and cleared after pass 1, so every call starts at the
			// first spot.
			if(!spawnedOne){
				spawningSpot = new Vector3(transform.position.x+1, transform.position.y, transform.position.z+1);
			}
			else{
				spawningSpot = new Vector3(transform.position.x-1, transform.position.y, transform.position.z-1);
			}
			GameObject monster;
			if(darkMan){
				monster = PoolManager.Pools["Monsters"].Spawn(gManager.monsters[4], spawningSpot, Quaternion.identity);
			}
			else{
				if(spider && !darkMan){
					monster = PoolManager.Pools["Monsters"].Spawn(gManager.monsters[1], spawningSpot, Quaternion.identity);
				}
				else{
					monster = PoolManager.Pools["Monsters"].Spawn(gManager.monsters[Helpers.RandomNumber(0, 3)], spawningSpot, Quaternion.identity);
				}
			}
			// Pooled monsters are reused, so each spawn re-enables the renderer, attaches a fresh
			// bar and restarts the 250-second Despawn timer.
			monster.GetComponent<EnemyHp>().TurnOnRenderer();
			monster.GetComponent<EnemyHp>().SetProgressBar();
			monster.GetComponent<EnemyHp>().StartCoroutine("Despawn");
			monster.GetComponent<EnemyAI>().spot1 = transform.GetChild(0);
			monster.GetComponent<EnemyAI>().spot2 = transform.GetChild(1);
			monster.GetComponent<EnemyAI>().goTo = transform.GetChild(0);
			if(i == 0){
				spawnedOne = true;
			}
			else{
				spawnedOne = false;
			}
		}
		cantRespawn = true;
		StartCoroutine("CantRespawnFlag");
	}
	/// <summary>
	/// Clears cantRespawn 120 seconds after a spawn, letting the trigger child spawn again.
	/// </summary>
	IEnumerator CantRespawnFlag(){
		yield return new WaitForSeconds(120);
		cantRespawn = false;
	}
}
