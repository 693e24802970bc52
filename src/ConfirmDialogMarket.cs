/*
 * Assigning a non-null Item opens the confirmation: it sets the label text, plays the "Show" tween
 * if one exists and disables panelMarket. Assigning null only clears the field.
 */
using UnityEngine;
using System.Linq;

public class ConfirmDialogMarket : MonoBehaviour
{
	public dfPanel panelMarket;
	MarketItem item;
	public dfLabel label;
	public MarketItem Item
	{
		get { return item; }
		set
		{
			item = value;

			if (item != null)
			{
				label.Text = "Are you sure? " + item.Name;
				
				dfTweenPlayableBase s = transform.GetComponents<dfTweenPlayableBase>().FirstOrDefault(i => i.TweenName == "Show");
				if (s != null) s.Play();
				panelMarket.IsEnabled = false;
			}
		}
	}
}
