/*
 * Each frame shows, on this object's label, the owned weapon name at the coverflow's selected
 * index, clamped into the sorted owned-name list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class GunsItemInfo : MonoBehaviour {	
	
	public dfCoverflow scroller;
	public List<string> descriptions;
	
	private dfLabel label;
	
	public void Start() {
		
		label = GetComponent<dfLabel>();
	}
	
	private void Update() {
		// Taken each frame, so weapons bought later are named too.
		descriptions = GunDefinition.AllActivateGunsName();
		if( scroller == null || descriptions == null || descriptions.Count == 0 )
			return;
		
		// Index 7 with three names shows the third.
		int index = Mathf.Max(0, Mathf.Min(descriptions.Count-1, scroller.selectedIndex));
		label.Text = descriptions[index];
	}
}
