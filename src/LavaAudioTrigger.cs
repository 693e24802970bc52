/*
 * Toggles the parent's audio each time the Player enters this trigger, keeping the parent
 * LavaDeath's isPlaying flag in step.
 */
using UnityEngine;

public class LavaAudioTrigger : MonoBehaviour {
	
	LavaDeath lavaDeath;
	
	void Start () {
		lavaDeath = transform.parent.GetComponent<LavaDeath>();
	}
	
	void OnTriggerEnter (Collider hit) {
		if(hit.tag == "Player"){
			if(lavaDeath.isPlaying){
				transform.parent.audio.Stop();
				lavaDeath.isPlaying = false;
			}else{
			 	transform.parent.audio.Play();
				lavaDeath.isPlaying = true;
			}
		}
	}
}
