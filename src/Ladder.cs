/*
 * Lets the tagged player climb while inside this trigger. The player's motor has its gravity and
 * fall speed zeroed while the player stays, and restored on exit. Vertical input then moves the
 * player along this object's up axis.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {
	
	GameObject player;
	public bool canClimb;
	public float speed=5.0f;
	/// <summary>
	/// Player motor settings are read once in Start and written back when the player leaves the
	/// trigger.
	/// </summary>
	float maxFallSpeed;
	float gravity;
	
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		maxFallSpeed=player.GetComponent<CharacterMotorCS>().movement.maxFallSpeed;
		gravity=player.GetComponent<CharacterMotorCS>().movement.gravity;
	}
	
	void OnTriggerStay(Collider col){
		if(col.tag=="Player"){
			canClimb=true;
			player.GetComponent<CharacterMotorCS>().grounded=false;
			player.GetComponent<CharacterMotorCS>().movement.maxFallSpeed=0;
			player.GetComponent<CharacterMotorCS>().movement.gravity=0;
		}
	}
	
	void OnTriggerExit(Collider col){
		if(col.tag=="Player"){
			canClimb=false;	
			player.GetComponent<CharacterMotorCS>().grounded=true;
			player.GetComponent<CharacterMotorCS>().movement.maxFallSpeed=maxFallSpeed;
			player.GetComponent<CharacterMotorCS>().movement.gravity=gravity;
		}
	}
		
	// Update is called once per frame
	void Update () {
		if(canClimb){
			
			// Positive input climbs and negative descends, at speed units per second; zero input
			// leaves the player in place.
			if(player.GetComponent<MobileFPSInputController>().v>0){
				player.transform.position+= 					 	 transform.up*speed*Time.deltaTime;
			}
			if(player.GetComponent<MobileFPSInputController>().v<0){
				player.transform.position-= 					 	 transform.up*speed*Time.deltaTime;
				}
		}
	}
}
