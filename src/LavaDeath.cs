/*
 * Lava hazard trigger whose flags pick its behaviour. With holeLava set, entering kills the player
 * through GameManager or an enemy through EnemyHp. With lava set, staying deals continuous damage
 * and leaving stops it.
 */
using UnityEngine;

public class LavaDeath : MonoBehaviour {
	
	private GameManager gManager;
	public bool lava = false;
	/// <summary>
	/// Flipped by LavaAudioTrigger to track whether the lava sound is playing.
	/// </summary>
	public bool isPlaying = false;
	public bool holeLava = true;
	// Use this for initialization
	void Start () {
		gManager = FindObjectOfType(typeof (GameManager)) as GameManager;
	}
	
	void OnTriggerEnter (Collider other) {
		if(holeLava){
			if(other.tag == "Player"){
				 gManager.cAudio.PlayReciveHit();
				 gManager.IamDead();
			}
			if(other.tag == "Enemy"){
				other.GetComponent<EnemyHp>().DeathByLava();
			}
		}
	}
	void OnTriggerStay (Collider other) {
		if(lava){
			if(other.tag == "Player"){
				other.GetComponent<PlayerHealth>().DmGByLava();
			}
			if(other.tag == "Enemy"){
				other.GetComponent<EnemyHp>().DmGByLava();
			}
		}
	}
	void OnTriggerExit (Collider other) {
		if(lava){
			if(other.tag == "Player"){
				other.GetComponent<PlayerHealth>().StopDmgByLava();
			}
			if(other.tag == "Enemy"){
				other.GetComponent<EnemyHp>().StopDmgByLava();
			}
		}
	}
}
