/*
 * Shows a coin count on the attached dfLabel. The count is seeded from the Shop at Start when one
 * exists and replaced later through ChangeChoins.
 */
using UnityEngine;

public class CoinsControl : MonoBehaviour
{
	dfLabel coinsLabel;
	// Use this for initialization
	void Start()
	{
		Shop shop = FindObjectOfType( typeof( Shop )) as Shop;
		coinsLabel = transform.GetComponent<dfLabel>();
		if(shop != null)
			coinsLabel.Text = shop.Coins.ToString();
	}

	public void ChangeChoins(int coins)
	{
		coinsLabel.Text = coins.ToString();
	}
}
