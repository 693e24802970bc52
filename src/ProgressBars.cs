/*
 * Spawns a progress bar from the "ProgressBars" pool for a given object, attaches it through
 * dfFollowObject so it tracks that object, and parents it under the GameManager's GUI. Start must
 * already have found the GameManager.
 */
using UnityEngine;

public class ProgressBars : MonoBehaviour {
	GameManager gManager;
	// Use this for initialization
	void Start () {
		gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	public void SetProgressBars(GameObject goPosition)
	{
		GameObject bar = PoolManager.Pools["ProgressBars"].Spawn(gManager.progressBar, new Vector3(0,0,0), Quaternion.identity);
		dfFollowObject fo = bar.GetComponent<dfFollowObject>();
		if(fo != null)
		{
			fo.attach = goPosition;
			fo.transform.parent = gManager.GUI.transform;
			fo.enabled = true;
		}
	}
}
