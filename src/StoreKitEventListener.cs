/*
 * Declares an empty MonoBehaviour whose only member is a parameterless constructor.
 */
using UnityEngine;

public class StoreKitEventListener : MonoBehaviour 
{
	public StoreKitEventListener()
	{
	}
}
