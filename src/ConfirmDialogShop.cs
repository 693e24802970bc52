/*
 * Assigning a Gun opens a confirmation by setting the prompt text, playing the "Show" tween if one
 * exists and disabling panelShop so it can't be used meanwhile.
 */
using UnityEngine;
using System.Linq;

public class ConfirmDialogShop : MonoBehaviour
{
	Gun gun;
	public dfPanel panelShop;
	public dfLabel label;
	public Gun Gun
	{
		get { return gun; }
		set
		{
			gun = value;
			if (gun != null)
			{
				GunDefinition gunDef = GunDefinition.FindByName(gun.GunName);
				// Upgrade wording is used only when a definition exists and its level is not 0.
				// Level 2, for example, asks to update to level 3.
				if(gunDef != null && gunDef.GunLevel != 0)
					label.Text = string.Format("Are you sure you want to update {0} to level {1}?", gunDef.Name , gunDef.GunLevel + 1);
				else
					label.Text = "Are you sure? " + gun.GunName;
				
				dfTweenPlayableBase s = transform.GetComponents<dfTweenPlayableBase>().FirstOrDefault(i => i.TweenName == "Show");
				if (s != null) s.Play();
				panelShop.IsEnabled = false;
			}
		}
	}
}
