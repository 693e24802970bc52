/*
 * Links a shop entry for a bomb to the GunDefinition that shares the object's name. Awake restores
 * the saved bomb count from PlayerPrefs and splits it between clip and reserve, and Start fills
 * the price label and the damage and fire-rate sliders. onActivatedBomb adds three bombs after a
 * purchase, saves the new total and refreshes the UI and the "Info" label, while a click passes
 * the name to Shop.ActivatedGun. BombName is set in Awake, and every later lookup depends on it.
 */
using UnityEngine;
using System.Linq;

public class Bomb : MonoBehaviour
{
	public int MaxBombLevel = 2;
	public dfButton cena;
	public dfSlider firerate;
	public dfSlider metci;
	public dfSlider snaga;
	bool isBombActive = false;
	string bombName = string.Empty;

	public bool IsBombActive
	{
		get { return isBombActive; }
		set
		{
			// Setting true also activates the definition by name; setting false only clears the
			// flag.
			isBombActive = value;
			if (value)
				GunDefinition.ActivateByName(bombName);
		}
	}
	public string BombName
	{
		get { return bombName; }
		set
		{
			bombName = value;
		}
	}
	
	
	void Awake()
	{
		BombName = transform.name;
		if(PlayerPrefs.HasKey(BombName)){

			IsBombActive = true;
			int newValue = PlayerPrefs.GetInt(BombName);
			GunDefinition gd = GunDefinition.FindByName(bombName);
			// Splits the saved total so the clip is filled first. With a clip of 5, a saved 8
			// gives 5 now and 3 in reserve, and a saved 4 gives 4 now and 0 in reserve.
			if(newValue > gd.BulletsInClip)
			{
				gd.BulletsNow = gd.BulletsInClip;
				gd.BulletsMax = newValue - gd.BulletsInClip;
			}
			else
			{
				gd.BulletsNow = newValue;
				gd.BulletsMax = 0;
			}
		} else {
			PlayerPrefs.GetInt(BombName, 3);
		}
	}
	
	// Use this for initialization
	void Start()
	{
		GunDefinition gun = GunDefinition.FindByName(bombName);
		cena.Text = gun.Cost.ToString() + " pixel coins, buy 3 bombs";
		// Damage is scaled down by 100 to fit the slider range, and Pause is subtracted from 1 so
		// a shorter pause shows a fuller bar.
		snaga.Value = gun.Damage/100f;
		firerate.Value = 1f - gun.Pause;

	}

	public void onActivatedBomb(GunDefinition gun)
	{
		// Ignores definitions whose name differs from this bomb's.
		if (gun.Name != BombName) return;
		if (!IsBombActive) IsBombActive = true;
		
		// Merges clip and reserve, adds the three bought bombs, and splits again as in Awake. With
		// a clip of 5, 4 now and 0 in reserve becomes 7, which splits into 5 and 2.
		int bulet = gun.BulletsNow+gun.BulletsMax;
		bulet = bulet + 3;
		if(bulet > gun.BulletsInClip)
		{
			gun.BulletsNow = gun.BulletsInClip;
			gun.BulletsMax = bulet - gun.BulletsInClip;
		}
		else
		{
			gun.BulletsNow = bulet;
			gun.BulletsMax = 0;
		}
		// Saves the combined total, which is the value Awake reads back on the next load.
		Helpers.SetBomb(gun.Name, bulet);
		
		GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;
		if(gm != null)
			gm.ShowBullets(gun.Name);
		cena.Text = gun.Cost.ToString() + " pixel coins to buy 3 bombs ";
		snaga.Value = gun.Damage/100f;
		firerate.Value = 1f - gun.Pause;
		
		// Finds the feedback label by searching every dfLabel for the object name "Info".
		dfLabel info = FindObjectsOfType(typeof(dfLabel)).Where(inf=>inf.name == "Info").FirstOrDefault() as dfLabel;
		if(info != null)
		{
			info.Text = "You have successfully purchased  3x "+ gun.Name;
			if (!info.IsVisible)
				info.IsVisible = true;
			info.GetComponent<dfTweenFloat>().Play();
		}
	}
	
	void OnClick()
	{
		if (!string.IsNullOrEmpty(BombName))
			clickGun();
	}
	
	public void clickGun()
	{
		Shop s = FindObjectsOfType(typeof(Shop)).FirstOrDefault() as Shop;
		if (s != null)
		{
			s.ActivatedGun(BombName);
		}
	}
}
