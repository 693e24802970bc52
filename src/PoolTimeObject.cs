/*
 * Serializable pairing of a GameObject instance with a float time value.
 */
using UnityEngine;

[System.Serializable]
public class PoolTimeObject{
	public GameObject instance;
	public float time;
}
