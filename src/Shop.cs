/*
 * Keeps the coin balance in PlayerPrefs under "Coins". The balance is spent on gun activation,
 * full health and full ammo, and raised for purchased product ids. Every change goes through the
 * Coins setter, which saves the value and pushes it to every CoinsControl in the scene. Awake
 * loads the balance and reads the Gui object's level number; level 0 marks the main menu, and that
 * choice decides which manager the setter looks up for sound effects. Messages go to the label
 * named "Info" and play its tween.
 */
using UnityEngine;
using System.Linq;

public class Shop : MonoBehaviour 
{
	DfManager dfManager;
	GameManager gManager;
	public ScrollerGuns scrolerGuns;
	/// <summary>
	/// True when levelNumber is 0; it picks whether the setter looks up DfManager or GameManager.
	/// </summary>
	bool inMain;
	int coins;
	public dfLabel info;

	public int Coins
	{
		get{return coins;}
		set
		{
			// The manager is looked up on each write. In AddGoldCoins, the += runs this setter
			// before the effect check, so the matching manager is already found there.
			if (inMain) {dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;}
			else {gManager = FindObjectOfType(typeof(GameManager)) as GameManager;}
			coins = value;
			PlayerPrefs.SetInt("Coins",coins);
			Object[] cc = FindObjectsOfType(typeof(CoinsControl));
			// Each CoinsControl receives the new total, for example 50 after spending 20 out of
			// 70.
			foreach (CoinsControl cnt in cc) {cnt.ChangeChoins(value);}
		}
	}

	// Use this for initialization
	void Awake () 
	{
		// On the first run the default 0 is written, so the key exists from then on.
		if (PlayerPrefs.HasKey("Coins")) {coins = PlayerPrefs.GetInt("Coins");}
		else {PlayerPrefs.SetInt("Coins",coins);}
		// Takes the first dfLabel whose object is named "Info". It is null if there is none, and
		// every message path checks for that.
		info = FindObjectsOfType(typeof(dfLabel)).Where(inf => inf.name == "Info").FirstOrDefault() as dfLabel;
		// Needs an object tagged "Gui" that carries a dfInputManager.
		if (GameObject.FindGameObjectWithTag("Gui").GetComponent<dfInputManager>().levelNumber == 0)//main
		{
			inMain = true;
		}
		else { inMain = false; }
	}
	
	public delegate void ShopEventHandler(GunDefinition weapon);
	// This event is fired every time a new weapon is activated.
	public event ShopEventHandler WeaponActivated;

	public void ActivatedGun(string gunName)
	{
		// A name with no GunDefinition throws InvalidCastException before any coins change.
		GunDefinition gun = GunDefinition.FindByName(gunName);
		
		if ( gun == null )
		{
			throw new System.InvalidCastException();
		}
		
		// When funds fall short nothing is deducted. For example, Cost 50 with 30 coins only shows
		// the message.
		if (Coins < gun.Cost)
		{
			if (info != null)
			{
				info.Text = "Insufficient funds. Please get coins.";
				info.GetComponent<dfTweenFloat>().Play();
			}
			return;
		}
		// The cost is taken before the Activate check below.
		Coins -= gun.Cost;

		// Don't allow the firin of the WeaponActivated event unless an actual change
		// has been made in the activated state of a weapon.
		// For example, a user can select the activated button repeatedly without a new
		// WeaponActivated event being thrown. This is just a precaution, since nothing
		// actually requires this fact.
		if ( !gun.Activate )
		{
			// Activating SwordDiamond first deactivates the gun named Sword.
			if (gun.Name == "SwordDiamond")
			{
				GunDefinition g = GunDefinition.FindByName("Sword");
				GunDefinition.DeactivateByName(g.Name);
			}
			gun.Activate = true;
			if (scrolerGuns != null)
			{
				// Rebuilds the scroller so that the new gun gets a panel.
				scrolerGuns.AddGunToScroller(gun);
			}
		}
		// Notify any listeners that a new weapon has been activated.
		if ( WeaponActivated != null )
			WeaponActivated( gun );
	}

	/// <summary>
	/// Each pack has two product ids that add the same amount: 13, 40, 70, 145, 290, 700 or 1800
	/// coins. An unknown id changes nothing.
	/// </summary>
	public void AddGoldCoins(string product)
	{
		Debug.Log("Shop-> AddGoldCoins" + product);
		switch(product)
		{
		case "shooter1":
		case "iosmazecraft_item1":
			Coins += 13;
			// The "Kasa" effect plays through whichever manager the setter found; dfManager takes
			// priority when both are set.
			if (dfManager != null){dfManager.cm.PlayEffect("Kasa");}
			else if (gManager != null){gManager.CameraAudio.PlayEffect("Kasa");}
			if (info != null)
			{
				info.Text = string.Format("You got {0} pixel coins.",13);
				info.GetComponent<dfTweenFloat>().Play();
			}
			break;
		case "shooter2":
		case "iosmazecraft_item2":
			Coins += 40;
			if (dfManager != null){dfManager.cm.PlayEffect("Kasa");}
			else if (gManager != null){gManager.CameraAudio.PlayEffect("Kasa");}
			if (info != null)
			{
				info.Text = string.Format("You got {0} pixel coins.",40);
				info.GetComponent<dfTweenFloat>().Play();
			}
			break;
		case "shooter3":
		case "iosmazecraft_item3":
			Coins += 70;
			if (dfManager != null){dfManager.cm.PlayEffect("Kasa");}
			else if (gManager != null){gManager.CameraAudio.PlayEffect("Kasa");}
			if (info != null)
			{
				info.Text = string.Format("You got {0} pixel coins.",70);
				info.GetComponent<dfTweenFloat>().Play();
			}
			break;
		case "shooter4":
		case "iosmazecraft_item4":
			Coins += 145;
			if (dfManager != null){dfManager.cm.PlayEffect("Kasa");}
			else if (gManager != null){gManager.CameraAudio.PlayEffect("Kasa");}
			if (info != null)
			{
				info.Text = string.Format("You got {0} pixel coins.",145);
				info.GetComponent<dfTweenFloat>().Play();
			}
			break;
		case "shooter5":
		case "iosmazecraft_item5":
			Coins += 290;
			if (dfManager != null){dfManager.cm.PlayEffect("Kasa");}
			else if (gManager != null){gManager.CameraAudio.PlayEffect("Kasa");}
			if (info != null)
			{
				info.Text = string.Format("You got {0} pixel coins.",290);
				info.GetComponent<dfTweenFloat>().Play();
			}
			break;
		case "shooter6":
		case "iosmazecraft_item6":
			Coins += 700;
			if (dfManager != null){dfManager.cm.PlayEffect("Kasa");}
			else if (gManager != null){gManager.CameraAudio.PlayEffect("Kasa");}
			if (info != null)
			{
				info.Text = string.Format("You got {0} pixel coins.",700);
				info.GetComponent<dfTweenFloat>().Play();
			}
			break;
		case "shooter7":
		case "iosmazecraft_item7":
			Coins += 1800;
			if (dfManager != null){dfManager.cm.PlayEffect("Kasa");}
			else if (gManager != null){gManager.CameraAudio.PlayEffect("Kasa");}
			if (info != null)
			{
				info.Text = string.Format("You got {0} pixel coins.",1800);
				info.GetComponent<dfTweenFloat>().Play();
			}
			break;
		}
	}

	/// <summary>
	/// Does nothing when the scene has no PlayerHealth. Otherwise it costs 20 coins and sets Health
	/// to 100.
	/// </summary>
	public void BuyMaxHealth()
	{
		PlayerHealth pHealth = FindObjectOfType(typeof(PlayerHealth)) as PlayerHealth;
		if (pHealth!=null)
		{
			if (Coins < 20) {
				if (info != null)
				{
					info.Text = "Insufficient funds. Please get coins.";
					// The label is made visible before its tween plays.
					if (!info.IsVisible){info.IsVisible = true;}
					info.GetComponent<dfTweenFloat>().Play();
				}
				return;
			}
			Coins -= 20;
			pHealth.Health = 100;
			if (info != null)
			{
				info.Text = "You have successfully purchased  HEALTH";
				if (!info.IsVisible){info.IsVisible = true;}
				info.GetComponent<dfTweenFloat>().Play();
			}		
		}
	}

	/// <summary>
	/// Costs 20 coins. GunDefinition.FullAmmo refills the guns, then ShowBullets refreshes the
	/// display if a GameManager exists.
	/// </summary>
	public void FullAmmoForAllWeapons()
	{
		if (Coins < 20){
			if (info != null)
			{
				info.Text = "Insufficient funds. Please get coins.";
				if (!info.IsVisible){info.IsVisible = true;}
				info.GetComponent<dfTweenFloat>().Play();
			}
			return;
		}
		Coins -= 20;
		GunDefinition.FullAmmo();
		GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (gm != null)
		{
			gm.ShowBullets();
		}
		if (info != null)
		{
			info.Text = "You have successfully purchased  FULL AMMO";
			if (!info.IsVisible){info.IsVisible = true;}
			info.GetComponent<dfTweenFloat>().Play();
		}
	}
}
