/*
 * Drives one shop entry whose weapon name is its GameObject's name. Awake treats a saved
 * PlayerPrefs key of that name as ownership and activates the matching GunDefinition, so Start
 * then reads an up-to-date entry for the price text and three 0-to-1 sliders. A click hands the
 * name to Shop.ActivatedGun, and onActivatedGun, ignoring other weapons, refreshes the sliders,
 * disables the button, saves the key and shows a purchase notice.
 */
using UnityEngine;
using System.Linq;

public class Gun : MonoBehaviour {	
	
	public dfButton cena;
	public dfSlider firerate;
	public dfSlider metci;
	public dfSlider snaga;
	
	private bool isGunActive;
	
	public bool IsGunActive {
		get {
			return isGunActive;
		}
		set {
			isGunActive = value;
			if(value)
				GunDefinition.ActivateByName(gunName);
		}
	}
	
	private string gunName = string.Empty;
	public string GunName {
		get {
			return gunName;
		}
		set {
			gunName = value;
		}
	}
	
	void Awake() {
		GunName = transform.name;
		
		if(PlayerPrefs.HasKey(GunName)) {
			IsGunActive = true;
			// Owning SwordDiamond deactivates Sword, which deletes Sword's saved key too.
			if(PlayerPrefs.HasKey("SwordDiamond"))
				GunDefinition.DeactivateByName("Sword");
		}
		else
		{
			PlayerPrefs.GetInt(this.GunName);
		}
	}
	
	// Use this for initialization
	void Start () {
		
		GunDefinition gun = GunDefinition.FindByName(gunName);
		
		if(gun.Activate) {
			GetComponent<dfButton>().IsEnabled = false;
			cena.Text = "You have this weapon!";
		}
		else
			cena.Text = gun.Cost.ToString() + " pixel coins, buy now";
		
		// AK47 (total 30, Damage 20, Pause 0.1) gives 0.75, 0.2 and 0.9; Hellfire is pinned to 1
		// since 100/40 would be 2.5.
		if(gunName != "Hellfire")
			metci.Value = (float)gun.BulletsMax/40;
		else
			metci.Value = 1f;
		snaga.Value = (float)gun.Damage/100;
		firerate.Value = 1 - gun.Pause;
	}
	
	public void onActivatedGun(GunDefinition gun) {
		if(gun.Name != this.GunName)
			return;
		
		IsGunActive = true;
		
		if(gunName!="Hellfire")
			metci.Value = (float)gun.BulletsMax/40;
		else
			metci.Value = 1f;
		snaga.Value = (float)gun.Damage/100;
		firerate.Value = 1 - gun.Pause;
		
		if(IsGunActive)
			GetComponent<dfButton>().IsEnabled = false;
		
		cena.Text = "You have this weapon!";
		PlayerPrefs.SetInt(gunName, 0);
		
		GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;
		if(gm != null) {
			gm.ShowBullets(gun.Name);
		}
		
		dfLabel b = (from dfLabel label in FindObjectsOfType(typeof(dfLabel)) where label.name == "Info" select label).FirstOrDefault();
		if(b!=null)
		{
			b.Text = "You have successfully purchased " + gun.Name;
			if(!b.IsVisible)
				b.IsVisible = true;
			
			b.GetComponent<dfTweenFloat>().Play();
		}
	}
	
	private void OnClick() {
		if(!string.IsNullOrEmpty(GunName)) {
			clickGun ();
		}
	}
	
	public void clickGun()
	{
	
			Shop shop = FindObjectsOfType(typeof (Shop)).FirstOrDefault () as Shop;
			if (shop != null)
			{
				shop.ActivatedGun (GunName);
			}
	
	}
}
