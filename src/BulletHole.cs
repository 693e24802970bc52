/*
 * Deactivates its GameObject three seconds after every enable, so each reactivation restarts the
 * timer.
 */
using UnityEngine;

public class BulletHole : MonoBehaviour {
	void OnEnable(){
		Invoke("HideMe",3f);
	}

	void HideMe(){
		gameObject.SetActive(false);
	}
}
