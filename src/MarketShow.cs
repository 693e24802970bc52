/*
 * On click, finds the scene's Market and plays its dfTweenPlayableBase named Show, doing nothing
 * if either is missing.
 */
using System.Linq;
using UnityEngine;

public class MarketShow : MonoBehaviour {
	
	public void OnClick(){
		Market market = FindObjectOfType(typeof(Market)) as Market;
		if(market != null){
			dfTweenPlayableBase show = market.transform.GetComponents<dfTweenPlayableBase>().FirstOrDefault(i => i.TweenName == "Show");
			if(show != null){
				show.Play();
			}
		}
	}
}
