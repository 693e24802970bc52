/*
 * Drives the main menu through scripted input and checks slider volumes, gun and bomb purchases,
 * market packs, both confirmation dialogs and the Play splash. Restart between steps shows that
 * bought items and chosen volumes outlast the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void MenuVolumesAreKeptForTheNextRun()
	{
		Run("slide sldMusic 0.8", "slide sldEffects 0.3");
		Assert.Equal(0.8f, Find<CameraAudioMainMenu>("Main Camera").MusicInBackground);
		Assert.Equal(0.3f, Find<CameraAudioMainMenu>("Main Camera").SoundEffects);

		// After Restart the camera and both sliders read back 0.8 and 0.3, so the values come from
		// saved state.
		Restart();
		Assert.Equal(0.8f, Find<CameraAudioMainMenu>("Main Camera").MusicInBackground);
		Assert.Equal(0.8f, Find<dfSlider>("sldMusic").Value);
		Assert.Equal(0.3f, Find<dfSlider>("sldEffects").Value);
	}

	[Fact]
	public void BuyingAWeaponTakesItsCostAndOwnsItFromThenOn()
	{
		Find<Shop>("Shop").Coins = 50;
		Run("click AK47");
		// 50 coins minus the AK47 price leaves 12, so the price is 38, and the bought button turns
		// disabled.
		Assert.Equal("12", Find<dfLabel>("lblCoins").Text);
		Assert.Equal("You have successfully purchased AK47", Find<dfLabel>("Info").Text);
		Assert.Equal("You have this weapon!", Find<dfButton>("AK47/cena").Text);
		Assert.False(Find<dfButton>("AK47").IsEnabled);
		Run("wait 1.5");
		Assert.InRange(Find<dfLabel>("Info").Opacity, 0.4f, 0.6f);
		// A second click on the owned, disabled button is expected only to be logged.
		Run("click AK47");
		Assert.True(Logged("AK47 takes no input"));

		// Hellfire costs more than the 12 coins left, so coins and the gun stay unchanged.
		Run("click Hellfire");
		Assert.Equal(12, Find<Shop>("Shop").Coins);
		Assert.Equal("Insufficient funds. Please get coins.", Find<dfLabel>("Info").Text);
		Assert.False(GunDefinition.FindByName("Hellfire").Activate);

		Restart();
		Assert.False(Find<dfButton>("AK47").IsEnabled);
		Assert.True(GunDefinition.FindByName("AK47").Activate);
	}

	[Fact]
	public void BuyingBombsAddsThreeAndSavesTheCount()
	{
		Find<Shop>("Shop").Coins = 25;
		Run("click Frag_Grenade");
		GunDefinition frag = GunDefinition.FindByName("Frag_Grenade");
		// Three bombs are added, split across BulletsNow and BulletsMax for 6 in all, and the
		// 10-coin price takes 25 down to 15.
		Assert.Equal(6, frag.BulletsNow + frag.BulletsMax);
		Assert.Equal("10 pixel coins to buy 3 bombs ", Find<dfButton>("Frag_Grenade/cena").Text);
		Assert.Equal(15, Find<Shop>("Shop").Coins);

		Restart();
		Assert.True(frag.Activate);
		Assert.Equal(1, frag.BulletsNow);
		Assert.Equal(5, frag.BulletsMax);
	}

	[Fact]
	public void MarketPacksAreAnsweredUnpaidUnlessTheStorePays()
	{
		Run("click MarketShow", "wait 1");
		Assert.Equal(1f, Find<dfPanel>("pnlMarket").Opacity);

		Run("click shooter3");
		// Without storePays the purchase fails and no coins arrive.
		Assert.True(Logged("purchaseFailed"));
		Assert.Equal(0, Find<Shop>("Shop").Coins);

		OnePF.OpenIAB.storePays = true;
		Run("click shooter3");
		Assert.Equal(70, Find<Shop>("Shop").Coins);
		Assert.Equal("You got 70 pixel coins.", Find<dfLabel>("Info").Text);
	}

	[Fact]
	public void ConfirmDialogsAskShowAndAct()
	{
		Find<Shop>("Shop").Coins = 50;
		ConfirmDialogShop shopDialog = Find<ConfirmDialogShop>("dlgConfirmShop");
		shopDialog.Gun = Find<Gun>("Glock");
		// Setting Gun opens the dialog; 0.6 seconds later it is fully shown and the shop panel
		// behind it is disabled.
		Run("wait 0.6");
		Assert.Equal("Are you sure? Glock", Find<dfLabel>("dlgConfirmShop/lblQuestion").Text);
		Assert.Equal(1f, Find<dfPanel>("dlgConfirmShop").Opacity);
		Assert.False(Find<dfPanel>("pnlShop").IsEnabled);
		Run("click dlgConfirmShop/btnYes");
		Assert.True(GunDefinition.FindByName("Glock").Activate);
		// Yes buys Glock: 50 minus 27 leaves 23, and the dialog drops its gun.
		Assert.Equal(23, Find<Shop>("Shop").Coins);
		Assert.Null(shopDialog.Gun);

		ConfirmDialogMarket marketDialog = Find<ConfirmDialogMarket>("dlgConfirmMarket");
		MarketItem item = Find<MarketItem>("shooter2");
		item.Name = "shooter2";
		marketDialog.Item = item;
		Assert.Equal("Are you sure? iosmazecraftsurvival_item2", Find<dfLabel>("dlgConfirmMarket/lblQuestion").Text);
		Assert.False(Find<dfPanel>("pnlMarket").IsEnabled);
		// No keeps the item; only Yes clears it.
		Run("click dlgConfirmMarket/btnNo");
		Assert.Same(item, marketDialog.Item);
		Run("click dlgConfirmMarket/btnYes");
		Assert.Null(marketDialog.Item);
	}

	[Fact]
	public void AnUnknownMarketItemIsNamedBlankAndGoesUnpaid()
	{
		MarketItem item = Find<MarketItem>("shooter1");
		item.Name = "shooter9";
		// An unrecognised name reads back as a single space, which then ends the failure message.
		Assert.Equal(" ", item.Name);
		Run("click shooter1");
		Assert.True(Logged("purchaseFailed: The store took no payment for  "));
	}

	[Fact]
	public void PlayLoadsTheGameLevelBehindTheSplash()
	{
		// Two seconds after Play, level 1 is loaded with the loading slider full; a click on the
		// splash removes it and marks the GameManager as joined.
		Run("click btnPlay", "wait 2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Click to continue!", Find<dfLabel>("lblSplash").Text);
		Assert.Equal(1f, Find<dfSlider>("sldLoading").Value);
		Run("click splash");
		Assert.Null(Engine.FindAny("Splash"));
		Assert.True(((GameManager)Object.FindObjectOfType(typeof(GameManager))).joined);
	}
}
