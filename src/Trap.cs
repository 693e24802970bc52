/*
 * When the player enters, plays the "Take 001" clip forward and starts a 3-second countdown.
 * Leaving earlier stops the clip, sets it to play in reverse from time 0 and cancels the
 * countdown. When the countdown ends, the collider and the first child are disabled for 20 seconds
 * and then re-enabled.
 */
using UnityEngine;
using System.Collections;

public class Trap : MonoBehaviour 
{
	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Player")
		{
			animation["Take 001"].speed = 1;
			animation.Play("Take 001");
			// Started by name so that StopCoroutine("HideBlock") in OnTriggerExit can cancel it.
			StartCoroutine ("HideBlock");
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		if (other.tag == "Player")
		{	
			animation.Stop("Take 001");
			animation["Take 001"].speed = -1;
			animation["Take 001"].time = 0;
			StopCoroutine ("HideBlock");
		}
	}
	
	IEnumerator HideBlock () 
	{
		yield return new WaitForSeconds(3);
		animation.Stop("Take 001");
		animation["Take 001"].speed = -1;
		animation["Take 001"].time = 0;
		StartCoroutine ("ShowBlock");

		// With the collider off, no trigger events reach this object until ShowBlock re-enables
		// it.
		this.transform.GetComponent<BoxCollider>().enabled = false;
		this.transform.GetChild(0).gameObject.SetActive(false);
	}
	
	IEnumerator ShowBlock () 
	{
		yield return new WaitForSeconds(20);
		this.transform.GetComponent<BoxCollider>().enabled = true;
		this.transform.GetChild(0).gameObject.SetActive(true);
	}
}
