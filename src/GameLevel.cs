/*
 * Builds level 1 in code around one GameManager that every builder writes into: Build creates the
 * tagged manager and ServerCore objects, World lays out ground, spawn, sky and props, and Gui
 * builds the dfGUI tree whose controls are stored in GameManager fields and wired to its methods.
 * World returns the music zone so the options panel's fade-out tween can call its ChangeSound. The
 * GUI builders run in a fixed order because later ones read objects earlier ones stored, such as
 * the look panel and gm.radarMain. Most panels start hidden or deactivated, so only GameManager's
 * own show methods reveal them.
 */
using System;
using UnityEngine;

/// <summary>
/// Level 1, the game level: GameManager with the lobby beside it, the HUD, shop, options, team
/// and death-match panels, the session's server core, and the world with its props laid out
/// around the spawn point, each reached by a straight walk from it.
/// </summary>
public static class GameLevel
{
	public static void Build()
	{
		GameObject managerObject = new GameObject("GameManager");
		managerObject.tag = "manager";
		GameManager gm = managerObject.AddComponent<GameManager>();
		managerObject.AddComponent<GUIMain>();
		managerObject.AddComponent<NetworkView>();
		managerObject.AddComponent<ControlY>();

		GameObject serverCore = new GameObject("ServerCore");
		serverCore.tag = "ServerCore";
		serverCore.AddComponent<PlayerDatabase>();
		serverCore.AddComponent<NetworkView>();
		ServerControl serverControl = serverCore.AddComponent<ServerControl>();
		// ServerControl gets the GameManager built just above, so the manager object must exist
		// before ServerCore.
		serverControl.gManager = gm;

		// World runs first because Gui needs the music zone it returns.
		SetBackgroundMusic music = World(gm);
		Gui(gm, serverControl, music);
	}

	static SetBackgroundMusic World(GameManager gm)
	{
		// Ground is a solid 400 by 400 box centred at y -0.5 with height 1, so its top is at y 0;
		// WallNorth is 10 high centred at y 5, standing from 0 to 10 at z 90.
		LevelKit.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400), false).gameObject.AddComponent<MeshRenderer>();
		LevelKit.Box("WallNorth", null, new Vector3(0, 5, 90), new Vector3(200, 10, 1), false).gameObject.AddComponent<MeshRenderer>();
		// The single spawn point sits at local (0, 1, 0) under blueSpawns, which is at the origin,
		// so it is one unit above the ground.
		gm.blueSpawns = LevelKit.Make("blueSpawns", null).transform;
		LevelKit.Make("Spawn0", gm.blueSpawns, new Vector3(0, 1, 0));

		GameObject sky = new GameObject("SunAndMoon");
		sky.AddComponent<SpinAround>();
		// mesec is a child 100 units above SunAndMoon, so it moves with whatever SpinAround does
		// to its parent.
		gm.mesec = LevelKit.Make("mesec", sky.transform, new Vector3(0, 100, 0));
		gm.mesec.AddComponent<MeshRenderer>().material = (Material)Resources.Load("Mesec/sunce", typeof(Material));
		gm.dan = new GameObject("dan");
		gm.noc = new GameObject("noc");
		// noc starts inactive while dan stays active.
		gm.noc.SetActive(false);
		gm.decal8Materials = new Material[] { Named(new Material(), "decal8") };
		gm.graphites = new Material[] { Named(new Material(), "graffiti0"), Named(new Material(), "graffiti1"), Named(new Material(), "graffiti2") };
		// Two graffiti objects at x = i × 10 − 5, giving −5 and 5, at z 89, just in front of
		// WallNorth's face at z 89.5.
		for (int i = 0; i < 2; i++)
		{
			GameObject graffiti = LevelKit.Make("Graffiti" + i, null, new Vector3(i * 10 - 5, 2, 89));
			graffiti.tag = "Graphite";
			graffiti.AddComponent<MeshRenderer>();
		}
		GameObject vrata = LevelKit.Make("Vrata", null, new Vector3(0, 2, -6));
		vrata.tag = "Vrata";
		LevelKit.Animated(vrata, LevelKit.Clip("Take 001", 2f));

		// Straight ahead: walking spaces, the segment triggers, the music trigger, the door button and the walls.
		LevelKit.Box("trava", null, new Vector3(0, 0.6f, 10), new Vector3(6, 1.2f, 4), true).gameObject.AddComponent<WalkingSoundSpace>();
		// Trigger1 spans z 18 to 22 and Trigger2 z 21 to 25, so the two TriggerChild boxes overlap
		// by one unit; every trigger box in this row is 1.2 high centred at 0.6, so it rises from
		// the ground.
		TriggerParent segments = new GameObject("Segments").AddComponent<TriggerParent>();
		LevelKit.Box("Trigger1", segments.transform, new Vector3(0, 0.6f, 20), new Vector3(6, 1.2f, 4), true).gameObject.AddComponent<TriggerChild>();
		LevelKit.Box("Trigger2", segments.transform, new Vector3(0, 0.6f, 23), new Vector3(6, 1.2f, 4), true).gameObject.AddComponent<TriggerChild>();
		GameObject segmentOn = LevelKit.Make("SegmentOn", null, new Vector3(0, 0, 26));
		// SegmentOn starts inactive and SegmentOff active, the two states the TriggerParent's on
		// and off arrays hold.
		segmentOn.SetActive(false);
		segments.onArray = new GameObject[] { segmentOn };
		segments.offArray = new GameObject[] { LevelKit.Make("SegmentOff", null, new Vector3(0, 0, 26)) };
		SetBackgroundMusic music = new GameObject("MusicZone").AddComponent<SetBackgroundMusic>();
		// MusicTrigger is a child of the music zone returned to Gui, spanning z 29 to 31.
		LevelKit.Box("MusicTrigger", music.transform, new Vector3(0, 0.6f, 30), new Vector3(6, 1.2f, 2), true).gameObject.AddComponent<SetBackgroundTrigger>();
		GameObject door = LevelKit.Make("Door", null, new Vector3(4, 2, 40));
		LevelKit.Animated(door, LevelKit.Clip("Take 001", 2f));
		// Box sets world position, so although the button is a child of Door at (4, 2, 40) it
		// stands at (0, 0.6, 40).
		BoxCollider doorButton = LevelKit.Box("DoorButton", door.transform, new Vector3(0, 0.6f, 40), new Vector3(6, 1.2f, 2), true);
		doorButton.gameObject.AddComponent<Button>();
		// The button has its own 0.5-second Press clip, apart from the door's 2-second Take 001.
		LevelKit.Animated(doorButton.gameObject, LevelKit.Clip("Press", 0.5f));
		BoxCollider walls = LevelKit.Box("Walls", null, new Vector3(0, 0.6f, 50), new Vector3(6, 1.2f, 2), true);
		walls.gameObject.AddComponent<Walls>();
		LevelKit.Animated(walls.gameObject, LevelKit.Clip("Take 001", 2f));
		LevelKit.Box("pesak", null, new Vector3(0, 0.6f, 60), new Vector3(6, 1.2f, 4), true).gameObject.AddComponent<WalkingSoundTrigger>();

		// Back: the lava hole. Right: the burning lava. Left: the trap.
		Lava("LavaHole", new Vector3(0, 0.6f, -30), true);
		// LavaHole lies behind the spawn at z −30 with hole set, LavaBurn to the right at x 30
		// without it.
		Lava("LavaBurn", new Vector3(30, 0.6f, 0), false);
		BoxCollider trap = LevelKit.Box("Trap", null, new Vector3(-20, 0.6f, 0), new Vector3(4, 1.2f, 4), true);
		trap.gameObject.AddComponent<Trap>();
		LevelKit.Animated(trap.gameObject, LevelKit.Clip("Take 001", 1f));
		// Make uses local position, so TrapBlock sits at world (−20, 0, 0), the bottom face of the
		// trap box centred at y 0.6.
		LevelKit.Make("TrapBlock", trap.transform, new Vector3(0, -0.6f, 0)).AddComponent<MeshRenderer>();

		// Diagonals: the portal, the ladder against its wall, the squeezing walls and the enemy generator.
		RotatePortal portal = LevelKit.Box("Portal", null, new Vector3(20, 1.5f, 20), new Vector3(3, 3, 3), true).gameObject.AddComponent<RotatePortal>();
		// PortalPlaces is at the origin, so the two targets' local positions are also their world
		// positions, (0, 1, −10) and (−8, 1, 5).
		Transform places = new GameObject("PortalPlaces").transform;
		portal.whereToPlaces = new Transform[] {
			LevelKit.Make("PortalPlace1", places, new Vector3(0, 1, -10)).transform,
			LevelKit.Make("PortalPlace2", places, new Vector3(-8, 1, 5)).transform
		};
		// The Ladder trigger is 10 high centred at y 5, reaching from the ground to y 10;
		// LadderWall and LadderSide are solid boxes behind and beside it.
		LevelKit.Box("Ladder", null, new Vector3(-15.5f, 5, 15.5f), new Vector3(2, 10, 2), true).gameObject.AddComponent<Ladder>();
		LevelKit.Box("LadderWall", null, new Vector3(-17, 4, 16.5f), new Vector3(6, 8, 1), false);
		LevelKit.Box("LadderSide", null, new Vector3(-16.5f, 4, 13.5f), new Vector3(1, 8, 7), false);
		// WallLeft and WallRight are overlapping 4-unit trigger boxes one unit apart on each axis,
		// told apart by their tags.
		LevelKit.Box("WallLeft", null, new Vector3(20, 1, -20), new Vector3(4, 2, 4), true).tag = "WallLeft";
		LevelKit.Box("WallRight", null, new Vector3(21, 1, -21), new Vector3(4, 2, 4), true).tag = "WallRight";
		GameObject generator = LevelKit.Make("EnemyGenerator", null, new Vector3(-25, 1, -25));
		generator.AddComponent<EnemyGenerator>();
		// Spot1 and Spot2 are offsets from the generator, landing at world (−30, 1, −25) and (−25,
		// 1, −30).
		LevelKit.Make("Spot1", generator.transform, new Vector3(-5, 0, 0));
		LevelKit.Make("Spot2", generator.transform, new Vector3(0, 0, -5));
		// Box ignores the parent's position, so this 6 by 2 by 6 trigger is centred on the
		// generator itself.
		LevelKit.Box("GeneratorTrigger", generator.transform, new Vector3(-25, 1, -25), new Vector3(6, 2, 6), true).gameObject.AddComponent<EnemyGeneratorChild>();

		gm.monsters = Prefabs.monsters;
		gm.suplements = Prefabs.suplements;
		gm.progressBar = Prefabs.enemyBar;
		// bars starts as an empty array rather than null.
		gm.bars = new GameObject[0];
		return music;
	}

	static T Named<T>(T asset, string name) where T : UnityEngine.Object
	{
		// Returns the same asset so a new material or clip can be named inline.
		asset.name = name;
		return asset;
	}

	static void Lava(string name, Vector3 position, bool hole)
	{
		BoxCollider lava = LevelKit.Box(name, null, position, new Vector3(4, 1.2f, 4), true);
		lava.tag = "Lava";
		LavaDeath death = lava.gameObject.AddComponent<LavaDeath>();
		// holeLava and lava are always set opposite, so each lava box is exactly one kind.
		death.holeLava = hole;
		death.lava = !hole;
		LevelKit.Speaker(lava.gameObject, true).clip = Named(new AudioClip(), "Lava");
		// The audio trigger shares the lava's centre but is 8 wide against 4, reaching two units
		// beyond each side.
		LevelKit.Box("LavaAudio", lava.transform, position, new Vector3(8, 1.2f, 8), true).gameObject.AddComponent<LavaAudioTrigger>();
	}

	static void Gui(GameManager gm, ServerControl serverControl, SetBackgroundMusic music)
	{
		GameObject gui = new GameObject("GUI");
		gui.tag = "Gui";
		gui.AddComponent<dfGUIManager>();
		// levelNumber 1 tells this input manager it belongs to the game level.
		gui.AddComponent<dfInputManager>().levelNumber = 1;
		Transform root = gui.transform;
		Shop shop = LevelKit.Add<Shop>("Shop", root);
		LevelKit.Info(root);
		LevelKit.Label("lblCoins", root, "0").gameObject.AddComponent<CoinsControl>();
		LevelKit.Label("DragCursor", root, string.Empty).gameObject.AddComponent<Drag_Cursor>();

		// Hud must run before Options, which needs the CameraControl it returns, and before
		// ShopPanels, which reads gm.radarMain set in Hud.
		CameraControl look = Hud(gm, shop, root);
		Options(gm, serverControl, music, look, root);
		ShopPanels(gm, shop, root);
		TeamPanels(gm, root);
		Notices(gm, root);
	}

	static CameraControl Hud(GameManager gm, Shop shop, Transform root)
	{
		// The HUD takes the screen size at build time; later resizes do not change it here.
		dfPanel hud = LevelKit.Control<dfPanel>("HUD", root, 0, 0, Screen.width, Screen.height);
		gm.hud = hud.gameObject;
		gm.pnlHud = hud;
		Transform t = hud.transform;
		gm.btnShoot = LevelKit.Button("btnShoot", t, "Shoot", null);
		// Shoot and jump use press and release rather than Click, so shooting lasts while the
		// button is held and Jump is true only between MouseDown and MouseUp.
		gm.btnShoot.MouseDown += (control, args) => gm.Shoot();
		gm.btnShoot.MouseUp += (control, args) => gm.StopShoot();
		gm.btnJump = LevelKit.Button("btnJump", t, "Jump", null);
		gm.btnJump.MouseDown += (control, args) => gm.Jump = true;
		gm.btnJump.MouseUp += (control, args) => gm.Jump = false;
		gm.btnMenu = Sprite("btnMenu", t, gm.MenuOptionsShow);
		gm.btnShop = Sprite("btnShop", t, gm.ShopShow);
		gm.btnSniper = LevelKit.Button("btnSniper", t, "Sniper", gm.Sniper);
		gm.btnReload = LevelKit.Button("btnReload", t, "Reload", gm.ReloadWeapon);
		// The 20 by 20 crosshair at (470, 310) is centred on (480, 320); pnlLook covers x 480 to
		// 960.
		gm.cross = LevelKit.Control<dfSprite>("cross", t, 470, 310, 20, 20);
		gm.sniper = LevelKit.Hidden(LevelKit.Control<dfSprite>("sniper", t, 0, 0, Screen.width, Screen.height));
		gm.lblItemName = LevelKit.Label("lblAmmo", t, string.Empty);
		gm.lblDays = LevelKit.Label("lblDays", t, "Day: 1");
		gm.lblTime = LevelKit.Label("lblTime", t, "Time: 00:00:00");
		LevelKit.Control<dfProgressBar>("Health", t, 0, 0, 200, 20).MaxValue = 100;
		CameraControl look = LevelKit.Control<dfPanel>("pnlLook", t, 480, 0, 480, 640).gameObject.AddComponent<CameraControl>();

		dfPanel scrollerPanel = LevelKit.Control<dfPanel>("Scroller", t, 330, 560, 300, 60);
		// Coverflow and ScrollerGuns share the Scroller panel; the same Coverflow is handed to the
		// lblWeaponName GunsItemInfo, so both read one SelectedIndex.
		Coverflow cover = scrollerPanel.gameObject.AddComponent<Coverflow>();
		ScrollerGuns scroller = scrollerPanel.gameObject.AddComponent<ScrollerGuns>();
		// The scroller starts disabled, and gm.acrollerGuns and shop.scrolerGuns hold this same
		// instance.
		scroller.enabled = false;
		scroller.cover = cover;
		scroller.labelGunName = gm.lblItemName;
		gm.acrollerGuns = scroller;
		shop.scrolerGuns = scroller;
		LevelKit.Label("lblWeaponName", t, string.Empty).gameObject.AddComponent<GunsItemInfo>().scroller = cover;
		LevelKit.Button("btnPlus", t, "+", scroller.WeaponIndexPlus);
		LevelKit.Button("btnMinus", t, "-", scroller.WeaponIndexMinus);

		// The radar hangs from the GUI root rather than the HUD, so deactivating the HUD leaves it
		// alone; 840 plus 120 puts its right edge at 960.
		dfPanel radar = LevelKit.Control<dfPanel>("pnlRadar", root, 840, 0, 120, 120);
		gm.radarMain = radar.gameObject.AddComponent<RadarMain>();
		// Deactivated only after every HUD child has been created and wired.
		hud.gameObject.SetActive(false);
		return look;
	}

	static dfSprite Sprite(string name, Transform parent, Action onClick)
	{
		dfSprite sprite = LevelKit.Control<dfSprite>(name, parent, 0, 0, 60, 60);
		sprite.Click += (control, args) => onClick();
		// Each sprite button also gets a PlayEffect whose nameAudio is Click.
		sprite.gameObject.AddComponent<PlayEffect>().nameAudio = "Click";
		return sprite;
	}

	static void Options(GameManager gm, ServerControl serverControl, SetBackgroundMusic music, CameraControl look, Transform root)
	{
		GameObject options = LevelKit.Make("Options", root);
		gm.pnlOptions = options;
		gm.pnlMenuOptions = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlMenuOptions", options.transform, 200, 100, 560, 440));
		Transform t = gm.pnlMenuOptions.transform;

		CameraOptions camOptions = LevelKit.Add<dfSlider>("sldSensitivity", t).gameObject.AddComponent<CameraOptions>();
		camOptions.controles = new CameraControl[] { look };
		gm.camOptions = camOptions;
		LevelKit.Button("btnSensitivityReset", t, "Reset", camOptions.SensitivityReset);
		SoundEffectsControl effects = LevelKit.Add<dfSlider>("sldEffects", t).gameObject.AddComponent<SoundEffectsControl>();
		LevelKit.Button("btnEffectsReset", t, "Reset", effects.ResetValue);

		dfSlider musicSlider = LevelKit.Add<dfSlider>("sldMusic", t);
		// The saved MusicInBackground value wins; with no saved key the slider starts at 0.5.
		musicSlider.Value = PlayerPrefs.HasKey("MusicInBackground") ? PlayerPrefs.GetFloat("MusicInBackground") : 0.5f;
		gm.backgroundSlider = musicSlider;
		// Fade Out runs Value from 0.5 to 0 over 2 seconds with SyncStartValueWhenRun on; Fade In
		// always starts at 0.
		dfTweenFloat fadeOut = LevelKit.Tween(musicSlider, "Fade Out", musicSlider, "Value", 0.5f, 0, 2);
		fadeOut.SyncStartValueWhenRun = true;
		LevelKit.Tween(musicSlider, "Fade In", musicSlider, "Value", 0, 0.5f, 2);
		// gm.CameraAudio is read at each change, not at build time.
		musicSlider.ValueChanged += (control, value) => gm.CameraAudio.MusicInBackground = value;
		// When the fade-out finishes, the music zone built in World changes its sound.
		fadeOut.TweenCompleted += sender => music.ChangeSound();

		// The chat panel hangs from the GUI root rather than Options, so deactivating Options at
		// the end leaves it in place but hidden.
		dfPanel chat = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlChat", root, 0, 400, 400, 160));
		gm.textLabel = LevelKit.Control<dfRichTextLabel>("txtMessages", chat.transform, 0, 0, 400, 160);
		serverControl.chatBox = chat;
		MenuOptions menuOptions = gm.pnlMenuOptions.gameObject.AddComponent<MenuOptions>();
		menuOptions.con = chat;
		menuOptions.show = LevelKit.Button("btnChatShow", t, "Show chat", menuOptions.Show);
		menuOptions.hide = LevelKit.Button("btnChatHide", t, "Hide chat", menuOptions.Hide);
		// The host's slide command sets this list's SelectedIndex directly, which goes on to
		// ChatActivated.
		LevelKit.Add<DemoListField>("lstChat", t).SelectedIndexChanged += menuOptions.ChatActivated;
		LevelKit.Button("btnOptionsBack", t, "Back", gm.MenuOptionsHide);
		// Deactivated last, after the menu and its controls exist.
		options.SetActive(false);
	}

	static void ShopPanels(GameManager gm, Shop shop, Transform root)
	{
		// The shop, weapons, coins and extras panels share the same 760 by 520 rectangle at (100,
		// 60), so only visibility keeps them apart.
		gm.pnlShop = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlShop", root, 100, 60, 760, 520));
		LevelKit.Button("btnWeapons", gm.pnlShop.transform, "Weapons", gm.WeaponsFromShop);
		LevelKit.Button("btnCoins", gm.pnlShop.transform, "Coins", gm.CoinsFromShop);
		LevelKit.Button("btnExtras", gm.pnlShop.transform, "Extras", gm.ExtrasFromShop);
		LevelKit.Button("btnShopBack", gm.pnlShop.transform, "Back", gm.ShopHide);

		gm.pnlWeapons = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlWeapons", root, 100, 60, 760, 520));
		Transform w = gm.pnlWeapons.transform;
		// The main menu's shop entries are reused inside the weapons panel.
		MainMenuLevel.ShopEntries(shop, w);
		// Each call makes btnShow plus the name and a hidden pnl plus the name; SwordDiamond gives
		// btnShowSwordDiamond and pnlSwordDiamond but is wired to gm.ShowSword.
		gm.AK47 = Preview("AK47", w, gm.ShowAK47);
		gm.AK47_spec = Preview("AK47_spec", w, gm.ShowAK47_spec);
		gm.DesertEagleGold = Preview("DesertEagleGold", w, gm.ShowDesertEagleGold);
		gm.Glock = Preview("Glock", w, gm.ShowGlock);
		gm.GrenadeLauncher = Preview("GrenadeLauncher", w, gm.ShowGrenadeLauncher);
		gm.HellFire = Preview("HellFire", w, gm.ShowHellFire);
		gm.M16_spec = Preview("M16_spec", w, gm.ShowM16_spec);
		gm.RocketLauncher = Preview("RocketLauncher", w, gm.ShowRocketLauncher);
		gm.SniperStrong = Preview("SniperStrong", w, gm.ShowSniperStrong);
		gm.SPAS = Preview("SPAS", w, gm.ShowSPAS);
		gm.SwordDiamond = Preview("SwordDiamond", w, gm.ShowSword);
		LevelKit.Button("btnWeaponsBack", w, "Back", gm.ShopFromWeapons);

		gm.pnlCoins = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlCoins", root, 100, 60, 760, 520));
		LevelKit.Button("btnCoinsBack", gm.pnlCoins.transform, "Back", gm.ShopFromCoins);

		gm.pnlExtras = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlExtras", root, 100, 60, 760, 520));
		Transform e = gm.pnlExtras.transform;
		LevelKit.Button("btnBuyHealth", e, "Health", shop.BuyMaxHealth);
		LevelKit.Button("btnFullAmmo", e, "Full ammo", shop.FullAmmoForAllWeapons);
		dfButton radarButton = LevelKit.Button("btnRadar", e, "Radar", null);
		// RadarControl needs gm.radarMain, which exists only because Hud ran before this.
		RadarControl radarControl = radarButton.gameObject.AddComponent<RadarControl>();
		radarControl.radarM = gm.radarMain;
		radarButton.Click += (control, args) => radarControl.BuyRadar();
		LevelKit.Button("btnExtrasBack", e, "Back", gm.ShopFromExtras);
	}

	/// <summary>
	/// A weapon's preview panel, named pnl plus the GameManager field, and the button that shows it.
	/// </summary>
	static dfPanel Preview(string field, Transform parent, Action show)
	{
		// The button's label is the field name; every preview panel occupies the same 300 by 200
		// spot at (400, 0) in the parent.
		LevelKit.Button("btnShow" + field, parent, field, show);
		return LevelKit.Hidden(LevelKit.Control<dfPanel>("pnl" + field, parent, 400, 0, 300, 200));
	}

	static void TeamPanels(GameManager gm, Transform root)
	{
		dfPanel team = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlTeam", root, 80, 60, 800, 520));
		gm.pnlTeam = team.gameObject;
		// The three team lists are 240 wide at x 0, 260 and 520, leaving 20-unit gaps.
		gm.spnlNeutralTeam = LevelKit.Control<dfScrollPanel>("spnlNeutralTeam", team.transform, 0, 40, 240, 400);
		gm.spnlRedTeam = LevelKit.Control<dfScrollPanel>("spnlRedTeam", team.transform, 260, 40, 240, 400);
		gm.spnlBlueTeam = LevelKit.Control<dfScrollPanel>("spnlBlueTeam", team.transform, 520, 40, 240, 400);
		LevelKit.Button("btnJoinGame", team.transform, "Join", gm.JoinGame);
		LevelKit.Button("btnLeaveTeam", team.transform, "Leave", gm.LeaveSelectTeam);
		// The team label and score label come from prefabs rather than being built here.
		gm.playerInTeam = Prefabs.playerLabel.GetComponent<dfPanel>();
		gm.lblPNameDM = Prefabs.scoreLabel;

		dfPanel deathMatch = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlDeathMatch", root, 80, 60, 800, 520));
		gm.pnlDeathMatch = deathMatch.gameObject;
		Transform d = deathMatch.transform;
		gm.txtSpriteBackground = LevelKit.Control<dfTextureSprite>("txtSpriteBackground", d, 0, 0, 800, 520);
		gm.lblScoreTitle = LevelKit.Hidden(LevelKit.Label("lblScoreTitle", d, "Score"));
		gm.spnlDeathMatch = LevelKit.Control<dfScrollPanel>("spnlDeathMatch", d, 0, 40, 400, 400);
		// Red covers x 0 to 390 and blue 410 to 800, while spnlDeathMatch overlaps red at 0 to
		// 400.
		gm.spnlScoreRed = LevelKit.Control<dfScrollPanel>("spnlScoreRed", d, 0, 40, 390, 400);
		gm.spnlScoreBlue = LevelKit.Control<dfScrollPanel>("spnlScoreBlue", d, 410, 40, 390, 400);
		gm.barRed = LevelKit.Add<dfScrollbar>("barRed", d);
		gm.barBlue = LevelKit.Add<dfScrollbar>("barBlue", d);
		gm.barDM = LevelKit.Add<dfScrollbar>("barDM", d);
		gm.bntJoinDMGame = LevelKit.Button("bntJoinDMGame", d, "Join", gm.JoinDMGame);
		gm.bntRestartDMGame = LevelKit.Button("bntRestartDMGame", d, "Restart", gm.RestartDMGame);
		gm.btnResumeGame = LevelKit.Hidden(LevelKit.Button("btnResumeGame", d, "Resume", gm.HideScoreDeathMatchPanel));
		gm.btnBack = LevelKit.Button("btnBack", d, "Leave", gm.BackToMainMenu);
		// The death-match panel ends both hidden and deactivated.
		deathMatch.gameObject.SetActive(false);
	}

	static void Notices(GameManager gm, Transform root)
	{
		gm.pnlWarning = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlWarning", root, 280, 200, 400, 240));
		// The warning panel fades in from opacity 0 to 1 over half a second.
		gm.tweenWarning = LevelKit.Tween(gm.pnlWarning, "Show", gm.pnlWarning, "Opacity", 0, 1, 0.5f);
		gm.lblWarningTitle = LevelKit.Label("lblWarningTitle", gm.pnlWarning.transform, string.Empty);
		gm.lblWarningText = LevelKit.Label("lblWarningText", gm.pnlWarning.transform, string.Empty);
		gm.giftSprite = LevelKit.Add<dfSlicedSprite>("giftSprite", gm.pnlWarning.transform);
		LevelKit.Button("btnWarningOk", gm.pnlWarning.transform, "OK", gm.NotificationVisibility);

		// Both notice panels share the same 400 by 120 rectangle at (280, 40) and each gets its
		// own Show tween.
		gm.pnlGlobalNotification = Notice("pnlGlobalNotification", root);
		gm.lblGNotificationText = LevelKit.Label("lblGNotificationText", gm.pnlGlobalNotification.transform, string.Empty);
		LevelKit.Button("btnGNotificationOk", gm.pnlGlobalNotification.transform, "OK", gm.GlobalNotificationVisibility);
		gm.pnlBigNotification = Notice("pnlBigNotification", root);
		gm.lblBigNotificationText = LevelKit.Label("lblBigNotificationText", gm.pnlBigNotification.transform, string.Empty);
		gm.pnlLoading = LevelKit.Hidden(LevelKit.Control<dfPanel>("pnlLoading", root, 0, 0, Screen.width, Screen.height));

		// Full-screen overlays start at opacity 0; the hit and flash tweens run 1 to 0, the death
		// tween 0 to 1.
		gm.pnlHitted = Fading("pnlHitted", root, 1, 0);
		gm.flash = Fading("pnlFlash", root, 1, 0).GetComponent<dfTweenFloat>();
		dfPanel died = Fading("pnlDied", root, 0, 1);
		// iDied is taken before Reincarnate is added, so Fade is the only dfTweenFloat on pnlDied
		// at that point and is the one returned.
		gm.iDied = died.GetComponent<dfTweenFloat>();
		gm.iReincarnate = LevelKit.Tween(died, "Reincarnate", died, "Opacity", 1, 0, 1);
		// Eight hit sprites, sides 0 to 7, all at (0, 0) and 100 by 100, each fading from 1 to 0
		// over one second.
		for (int side = 0; side < 8; side++)
		{
			dfSprite hit = LevelKit.Control<dfSprite>("hit" + side, root, 0, 0, 100, 100);
			hit.Opacity = 0;
			LevelKit.Tween(hit, "Hit", hit, "Opacity", 1, 0, 1);
			ShowHit showHit = hit.gameObject.AddComponent<ShowHit>();
			showHit.side = side;
			// Each sprite subscribes to the one HitEvent, so every raised hit reaches all eight,
			// each knowing its own side.
			gm.HitEvent += showHit.onShowHit;
		}
	}

	static dfPanel Notice(string name, Transform root)
	{
		dfPanel notice = LevelKit.Hidden(LevelKit.Control<dfPanel>(name, root, 280, 40, 400, 120));
		LevelKit.Tween(notice, "Show", notice, "Opacity", 0, 1, 0.5f);
		return notice;
	}

	static dfPanel Fading(string name, Transform root, float from, float to)
	{
		// Each fading panel covers the screen size read at build time.
		dfPanel panel = LevelKit.Control<dfPanel>(name, root, 0, 0, Screen.width, Screen.height);
		panel.Opacity = 0;
		LevelKit.Tween(panel, "Fade", panel, "Opacity", from, to, 1);
		return panel;
	}
}
