/*
 * Handles a shop button that buys a radar for 35 coins and stores the purchase in PlayerPrefs
 * under "Radar". Start greys out and disables the button when that key is already 1. BuyRadar does
 * the same after charging, then shows the radar and announces the purchase on a label named
 * "Info".
 */
using UnityEngine;
using System.Linq;

public class RadarControl : MonoBehaviour
{
    public RadarMain radarM;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Radar") == 1)
        {
            var b = GetComponent<dfButton>();
            b.IsEnabled = false;
            b.BackgroundSprite = "dugme_sivo";
        }
    }


    public void BuyRadar()
    {
        Shop shop = FindObjectOfType(typeof(Shop)) as Shop;
        // Without a Shop nothing happens, and with fewer than 35 coins the method returns before
        // anything changes.
        if (shop != null)
        {
            if (shop.Coins < 35)
                return;
            shop.Coins -= 35;
            PlayerPrefs.SetInt("Radar", 1);
            var b = GetComponent<dfButton>();
            b.IsEnabled = false;
            b.BackgroundSprite = "dugme_sivo";
            if (radarM != null)
                radarM.Visible();
            // The label is found by GameObject name among every loaded dfLabel, and the first
            // match is used.
            dfLabel label = FindObjectsOfType(typeof(dfLabel)).Where(inf => inf.name == "Info").FirstOrDefault() as dfLabel;
            if (label != null)
            {
                label.Text = "You have successfully purchased " + " Radar";
                if (!label.IsVisible)
                    label.IsVisible = true;
                dfTweenFloat tw = label.GetComponent<dfTweenFloat>();
                tw.Play();
            }
        }
    }
}
