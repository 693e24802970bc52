/*
 * Plays the attached tween only when the reported side equals side, which defaults to -1.
 */
using UnityEngine;

public class ShowHit : MonoBehaviour 
{
	public int side = -1;

	public void onShowHit(int sideName)
	{
		if (sideName != side)
			return;
		dfTweenFloat hit = GetComponent<dfTweenFloat>();
		if (hit != null){hit.Play();}
	}
}
