/*
 * Calls the parent generator's SpawnMonster when a Player-tagged collider enters, only while
 * cantRespawn and the GameManager's Day are both false.
 */
using UnityEngine;

public class EnemyGeneratorChild : MonoBehaviour {
	public EnemyGenerator enemyGen;
	private GameManager gManager;
	// Use this for initialization
	void Start () {
		enemyGen = transform.parent.GetComponent<EnemyGenerator>();
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" && enemyGen.cantRespawn == false && gManager.Day == false){
			enemyGen.SpawnMonster();
		}
	}
}
