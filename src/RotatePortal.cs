/*
 * Spins at 60 degrees per second and moves the shooter's player to a randomly chosen target
 * transform on contact.
 */
using UnityEngine;

public class RotatePortal : MonoBehaviour 
{
	public Transform[] whereToPlaces;

	void Update()
	{
		transform.Rotate(Vector3.forward * Time.deltaTime * 60f);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player" && Helpers.GetShooter()==other.gameObject)
		{
			// Integer Random.Range excludes its maximum, so any index of whereToPlaces can be
			// chosen.
			other.gameObject.transform.position=whereToPlaces[Random.Range(0,whereToPlaces.Length)].position;
		}
	}
}
