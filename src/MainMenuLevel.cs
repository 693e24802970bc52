/*
 * Builds the main menu scene in code: a camera that carries the menu audio, a GUI root with the
 * coin label, play button, two volume sliders, the weapon shop and the coin market, two confirm
 * dialogs, and a separate splash root for loading. Build wires the pieces to each other by field
 * assignment. The DfManager gets the camera audio and the splash screen, and each dialog gets the
 * panel it confirms for and its own Yes and No handlers. Build makes its own objects and refers
 * only to what it has just made, so it does not depend on any other object being in the scene.
 */
using UnityEngine;

/// <summary>
/// Level 0, the main menu: music and effect volumes, the weapon and bomb shop, the coin market,
/// the confirm dialogs and the play button with its splash screen.
/// </summary>
public static class MainMenuLevel
{
	/// <summary>
	/// Each name becomes both the GameObject name and the label of one Gun entry in the shop panel,
	/// so the order here is the order the entries are created in.
	/// </summary>
	public static readonly string[] shopGuns = {
		"SwordDiamond", "AK47", "AK47_spec", "DesertEagleGold", "Glock", "Grenade_Launcher", "Hellfire",
		"M16_spec", "Rocket_Launcher_BMFG", "SniperStrong", "SPAS"
	};
	public static readonly string[] shopBombs = { "Frag_Grenade", "SmokeGrenade", "Flashbang" };

	public static void Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<AudioSource>();
		CameraAudioMainMenu cameraAudio = camera.AddComponent<CameraAudioMainMenu>();

		GameObject gui = new GameObject("GUI");
		gui.tag = "Gui";
		gui.AddComponent<dfGUIManager>();
		// Level number 0 marks this GUI as the main menu's.
		gui.AddComponent<dfInputManager>().levelNumber = 0;
		DfManager dfManager = gui.AddComponent<DfManager>();
		dfManager.cm = cameraAudio;
		Transform root = gui.transform;

		// The coin label starts at "0" and its CoinsControl is attached directly to the label's
		// object.
		LevelKit.Label("lblCoins", root, "0").gameObject.AddComponent<CoinsControl>();
		LevelKit.Info(root);
		LevelKit.Button("btnPlay", root, "Play", dfManager.PlayGame);
		VolumeSlider("sldMusic", root, cameraAudio, true);
		VolumeSlider("sldEffects", root, cameraAudio, false);

		Shop shop = LevelKit.Add<Shop>("Shop", root);
		dfPanel pnlShop = LevelKit.Control<dfPanel>("pnlShop", root, 0, 100, 600, 400);
		ShopEntries(shop, pnlShop.transform);

		dfPanel pnlMarket = LevelKit.Control<dfPanel>("pnlMarket", root, 0, 100, 600, 400);
		// The market starts fully transparent; the tween arguments run its Opacity from 0 to 1
		// over 0.5.
		pnlMarket.Opacity = 0;
		pnlMarket.gameObject.AddComponent<Market>();
		LevelKit.Tween(pnlMarket, "Show", pnlMarket, "Opacity", 0, 1, 0.5f);
		// The loop runs 1 to 7, giving buttons shooter1 to shooter7 labelled "Pack 1" to "Pack 7",
		// each with its own MarketItem.
		for (int i = 1; i <= 7; i++)
		{
			LevelKit.Button("shooter" + i, pnlMarket.transform, "Pack " + i, null).gameObject.AddComponent<MarketItem>();
		}
		LevelKit.Button("MarketShow", root, "Coins", null).gameObject.AddComponent<MarketShow>();
		LevelKit.Add<InAPP>("InAPP", root);

		// Dialog creates children named lblQuestion, btnYes and btnNo, and the FindChild lookups
		// below depend on those exact names. If a name differs, FindChild gives null and the
		// chained call on it throws.
		ConfirmDialogShop confirmShop = Dialog("dlgConfirmShop", root).AddComponent<ConfirmDialogShop>();
		confirmShop.panelShop = pnlShop;
		confirmShop.label = confirmShop.transform.FindChild("lblQuestion").GetComponent<dfLabel>();
		ModalDialogShop yesShop = confirmShop.transform.FindChild("btnYes").gameObject.AddComponent<ModalDialogShop>();
		yesShop.confirm = confirmShop;
		// Only the Yes handler sets yes; the No handler below keeps the default false, and that
		// flag is the only difference between the two.
		yesShop.yes = true;
		confirmShop.transform.FindChild("btnNo").gameObject.AddComponent<ModalDialogShop>().confirm = confirmShop;

		ConfirmDialogMarket confirmMarket = Dialog("dlgConfirmMarket", root).AddComponent<ConfirmDialogMarket>();
		confirmMarket.panelMarket = pnlMarket;
		confirmMarket.label = confirmMarket.transform.FindChild("lblQuestion").GetComponent<dfLabel>();
		ModalDialogMarket yesMarket = confirmMarket.transform.FindChild("btnYes").gameObject.AddComponent<ModalDialogMarket>();
		yesMarket.confirm = confirmMarket;
		yesMarket.yes = true;
		confirmMarket.transform.FindChild("btnNo").gameObject.AddComponent<ModalDialogMarket>().confirm = confirmMarket;

		// The splash gets its own dfGUIManager root, apart from the "GUI" root.
		GameObject splashRoot = new GameObject("Splash");
		splashRoot.AddComponent<dfGUIManager>();
		// The sprite is sized to the screen as it is when Build runs, and starts transparent like
		// its text.
		dfTextureSprite splash = LevelKit.Control<dfTextureSprite>("splash", splashRoot.transform, 0, 0, Screen.width, Screen.height);
		splash.Opacity = 0;
		SplashScreen splashScreen = splash.gameObject.AddComponent<SplashScreen>();
		splashScreen.splash = splash;
		splashScreen.splashText = LevelKit.Label("lblSplash", splashRoot.transform, "Loading...");
		splashScreen.splashText.Opacity = 0;
		splashScreen.slider = LevelKit.Control<dfSlider>("sldLoading", splashRoot.transform, 0, 600, 960, 20);
		dfManager.splashScreen = splashScreen;
	}

	/// <summary>
	/// The background flag is true for the music slider and false for the effects slider, and is
	/// the only thing that tells the two controls apart.
	/// </summary>
	static void VolumeSlider(string name, Transform root, CameraAudioMainMenu cameraAudio, bool background)
	{
		ControlSoundMainManu control = LevelKit.Control<dfSlider>(name, root, 0, 0, 200, 20).gameObject.AddComponent<ControlSoundMainManu>();
		control.cameraAudio = cameraAudio;
		control.background = background;
	}

	/// <summary>
	/// A Gun entry for each weapon on sale and a Bomb entry for each throwable, named by weapon,
	/// each told by the shop when a weapon is bought.
	/// </summary>
	public static void ShopEntries(Shop shop, Transform panel)
	{
		foreach (string name in shopGuns)
		{
			dfButton entry = LevelKit.Button(name, panel, name, null);
			Gun gun = entry.gameObject.AddComponent<Gun>();
			gun.cena = LevelKit.Button("cena", entry.transform, string.Empty, null);
			gun.firerate = LevelKit.Add<dfSlider>("firerate", entry.transform);
			gun.metci = LevelKit.Add<dfSlider>("metci", entry.transform);
			gun.snaga = LevelKit.Add<dfSlider>("snaga", entry.transform);
			// Every entry is subscribed to the one WeaponActivated event: guns through
			// onActivatedGun and throwables through onActivatedBomb.
			shop.WeaponActivated += gun.onActivatedGun;
		}
		foreach (string name in shopBombs)
		{
			dfButton entry = LevelKit.Button(name, panel, name, null);
			Bomb bomb = entry.gameObject.AddComponent<Bomb>();
			bomb.cena = LevelKit.Button("cena", entry.transform, string.Empty, null);
			bomb.firerate = LevelKit.Add<dfSlider>("firerate", entry.transform);
			bomb.metci = LevelKit.Add<dfSlider>("metci", entry.transform);
			bomb.snaga = LevelKit.Add<dfSlider>("snaga", entry.transform);
			shop.WeaponActivated += bomb.onActivatedBomb;
		}
	}

	/// <summary>
	/// Creates a 360 by 200 panel at (300, 200) that starts transparent and fades in the same way
	/// as the market. It holds an empty question label and Yes and No buttons, which Build then
	/// finds by name.
	/// </summary>
	static GameObject Dialog(string name, Transform root)
	{
		dfPanel dialog = LevelKit.Control<dfPanel>(name, root, 300, 200, 360, 200);
		dialog.Opacity = 0;
		LevelKit.Tween(dialog, "Show", dialog, "Opacity", 0, 1, 0.5f);
		LevelKit.Label("lblQuestion", dialog.transform, string.Empty);
		LevelKit.Button("btnYes", dialog.transform, "Yes", null);
		LevelKit.Button("btnNo", dialog.transform, "No", null);
		return dialog.gameObject;
	}
}
