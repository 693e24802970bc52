/*
 * Plays the default animation whenever a collider tagged Player or Enemy enters the trigger.
 */
using UnityEngine;

public class Walls : MonoBehaviour 
{
	void OnTriggerEnter(Collider hit) 
	{
		if (hit.tag == "Player" || hit.tag == "Enemy")
		{
			animation.Play();
		}
	}
}
