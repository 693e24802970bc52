/*
 * Hides the flash at start; while active, each frame scales it randomly between 10.5 and 31.5 and
 * rolls it 0–90 degrees.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour {

	float scaleParam = 10.5f;
	Vector3 scaleVector = new Vector3(1,1,1);

	void Start () {
		gameObject.SetActive(false);
	}
	
	void Update () {
		transform.localScale = scaleVector*UnityEngine.Random.Range(scaleParam,scaleParam*3);
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,Random.Range(0f,90f));
	}
}
