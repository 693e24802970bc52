/*
 * Drives the level's shop, options, touch look and notifications through host commands, and checks
 * the game's labels, saved settings and player state. The score tests start a local ScoreServer on
 * a free port and set WWW_HOSTS so the game's request for the score host reaches it, or reaches a
 * port with no listener. WaitForAnswer then runs game time until the web request completes. The
 * daily prize test works on saved settings and uses Restart, which keeps the same settings file,
 * to show grenade counts kept. FollowObjectTests spawns pooled progress bars that follow objects
 * at set distances and checks their drawing order.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
	[Fact]
	public void TheInGameShopSellsWeaponsHealthAmmoAndTheRadar()
	{
		GameManager gm = EnterGame();
		// Coins are set directly so that every purchase in the test can be paid for.
		Find<Shop>("Shop").Coins = 200;
		Run("click btnShop", "click btnWeapons", "click btnShowGlock");
		Assert.True(gm.pnlWeapons.IsVisible);
		Assert.True(gm.Glock.IsVisible);
		// Buying AK47 raises the scroller to two weapons and makes AK47 the held weapon. The short
		// wait lets the labels update.
		Run("click AK47", "wait 0.02");
		Assert.Equal(2, Find<dfPanel>("Scroller").Controls.Count);
		Assert.Equal("AK47", gm.GunDefinition.Name);
		Assert.Equal("AK47", Find<dfLabel>("lblWeaponName").Text);

		gm.GunDefinition.BulletsNow = 3;
		Player.GetComponent<PlayerHealth>().Health = 40;
		Run("click btnWeaponsBack", "click btnExtras", "click btnFullAmmo");
		// With 3 rounds in the clip, the full-ammo item is expected to read 30/60.
		Assert.Equal("30/60", gm.lblItemName.Text);
		Run("click btnBuyHealth");
		Assert.Equal(100, Player.GetComponent<PlayerHealth>().Health);
		Assert.Equal("You have successfully purchased  HEALTH", Find<dfLabel>("Info").Text);

		Monster(gm, new Vector3(10, 1, 10));
		Run("click btnRadar", "wait 0.1");
		// Four purchases came out of the 200 coins: 200 − 38 − 20 − 20 − 35 = 87 left.
		Assert.Equal(200 - 38 - 20 - 20 - 35, Find<Shop>("Shop").Coins);
		Assert.False(Find<dfButton>("btnRadar").IsEnabled);
		// A bought radar leaves its button disabled and grey.
		Assert.Equal("dugme_sivo", Find<dfButton>("btnRadar").BackgroundSprite);
		dfSprite blip = Find<dfSprite>("pnlRadar/blip0");
		Assert.True(gm.radarMain.GetComponent<dfPanel>().IsVisible);
		Assert.True(blip.IsVisible);
		// The monster stands ahead of the player and to the right, so its blip must have x over 60
		// and y under 60 in the panel's coordinates.
		Assert.True(blip.RelativePosition.x > 60 && blip.RelativePosition.y < 60);
	}

	[Fact]
	public void PurchasesWithoutCoinsOnlySayInsufficientFunds()
	{
		GameManager gm = EnterGame();
		Player.GetComponent<PlayerHealth>().Health = 40;
		// Without coins, neither health nor the radar is bought. Health stays 40, and the radar
		// button stays enabled with its panel hidden.
		Run("click btnShop", "click btnExtras", "click btnBuyHealth", "click btnRadar");
		Assert.Equal(40, Player.GetComponent<PlayerHealth>().Health);
		Assert.Equal("Insufficient funds. Please get coins.", Find<dfLabel>("Info").Text);
		Assert.True(Find<dfButton>("btnRadar").IsEnabled);
		Assert.False(gm.radarMain.GetComponent<dfPanel>().IsVisible);
	}

	[Fact]
	public void OptionsSetSensitivityEffectsChatAndMusic()
	{
		GameManager gm = EnterGame();
		CameraControl look = Find<CameraControl>("pnlLook");
		Run("click btnMenu", "slide sldSensitivity 0.3");
		// A slider at 0.3 gives (0.05 + 0.3 / 4) × 2.3 = 0.2875 on the look control. The value
		// saved is 0.125, the result before the 2.3 factor.
		Assert.Equal((0.05f + 0.3f / 4) * 2.3f, look.Sensitivity, 4);
		Assert.Equal(0.125f, PlayerPrefs.GetFloat("Sensitivity"), 4);
		// Resets return the sensitivity slider to 0.7 and the effects volume to 0.5.
		Run("click btnSensitivityReset");
		Assert.Equal(0.7f, Find<dfSlider>("sldSensitivity").Value, 4);

		Run("slide sldEffects 0.2");
		Assert.Equal(0.2f, gm.CameraAudio.SoundEffects);
		Run("click btnEffectsReset");
		Assert.Equal(0.5f, gm.CameraAudio.SoundEffects);

		Run("click btnChatShow");
		Assert.True(Find<dfPanel>("pnlChat").IsVisible);
		// The chat choice is saved as 1 when shown and 0 when hidden.
		Assert.Equal(1, PlayerPrefs.GetInt("Chat"));
		Run("click btnChatHide");
		Assert.False(Find<dfPanel>("pnlChat").IsVisible);
		Assert.Equal(0, PlayerPrefs.GetInt("Chat"));

		Run("slide sldMusic 0.9");
		Assert.Equal(0.9f, gm.CameraAudio.backgroundAudioSource.volume);
		// Leaving options hides the options panel and brings back the HUD.
		Run("click btnOptionsBack");
		Assert.False(gm.pnlMenuOptions.IsVisible);
		Assert.True(gm.pnlHud.IsVisible);
	}

	[Fact]
	public void TouchingTheLookPanelTurnsThePlayerAndTiltsTheCamera()
	{
		GameManager gm = EnterGame();
		float sensitivity = Find<CameraControl>("pnlLook").Sensitivity;
		Run("touch pnlLook 100 0");
		// Dragging 100 across yaws the player by 100 × sensitivity degrees.
		Assert.Equal(100 * sensitivity, Player.transform.eulerAngles.y, 2);
		Run("touch pnlLook 0 40");
		// Dragging 40 down pitches the camera up, and −40 × sensitivity is read back wrapped into
		// 0–360.
		Assert.Equal(360 - 40 * sensitivity, gm.MainCamera.transform.localEulerAngles.x, 2);
		Run("touch pnlLook 0 400");
		// Pitch is clamped: a further 400 stops at 280, which is 80 degrees up, and −900 stops at
		// 75 degrees down.
		Assert.Equal(280f, gm.MainCamera.transform.localEulerAngles.x, 2);
		Run("touch pnlLook 0 -900");
		Assert.Equal(75f, gm.MainCamera.transform.localEulerAngles.x, 2);
	}

	[Fact]
	public void NotificationsShowTheirPanelsAndHitsTheirSide()
	{
		GameManager gm = EnterGame();
		// A team-choice message gets the Warrning title without the gift sprite, while a gift
		// message gets Congratulations with it.
		gm.Notification("You need to choose Team!");
		Assert.Equal("Warrning", gm.lblWarningTitle.Text);
		Assert.False(gm.giftSprite.IsVisible);
		gm.Notification("A free gift!");
		Assert.Equal("Congratulations", gm.lblWarningTitle.Text);
		Assert.True(gm.giftSprite.IsVisible);
		Assert.True(gm.pnlWarning.IsVisible);

		gm.GlobalNotification("Global");
		// The global and big notifications keep their own text, and OK hides the global panel.
		gm.BigNotification("Big");
		Assert.Equal("Global", gm.lblGNotificationText.Text);
		Assert.Equal("Big", gm.lblBigNotificationText.Text);
		Assert.True(gm.pnlBigNotification.IsVisible);
		Run("click btnGNotificationOk");
		Assert.False(gm.pnlGlobalNotification.IsVisible);

		// The player measured against itself gives side 4, which lights hit4 while hit3 stays
		// clear.
		gm.ShowHitedEffect(gm.GetHited(Player.transform, Player.transform));
		Assert.True(Find<dfSprite>("hit4").Opacity > 0.9f);
		Assert.Equal(0f, Find<dfSprite>("hit3").Opacity);
	}

	[Fact]
	public void HitSidesFollowTheDifferenceInHeading()
	{
		GameManager gm = EnterGame();
		Transform me = new GameObject("me").transform;
		Transform other = new GameObject("other").transform;
		// My heading is i × 45 + 10 against the other's 0, so each 45-degree step moves the side
		// by one. For example, 10° gives 4, 190° gives 0, and 370° wraps back to 4.
		int[] expected = { 4, 5, 6, 7, 0, 1, 2, 3, 4 };
		for (int i = 0; i < expected.Length; i++)
		{
			me.eulerAngles = new Vector3(0, i * 45 + 10, 0);
			Assert.Equal(expected[i], gm.GetHited(me, other));
		}
	}

	static int FreePort()
	{
		// Port 0 lets the system pick a free port, which is read back and released for the test's
		// own use.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>Runs until the game's web request is answered and the game has read the answer.</summary>
	void WaitForAnswer()
	{
		// Runs game time in 0.1-second steps for up to ten seconds of real time while a request is
		// pending. One more step follows so the game can read the answer.
		DateTime until = DateTime.Now.AddSeconds(10);
		while (Engine.WaitingOnWeb() && DateTime.Now < until)
			Run("wait 0.1");
		Run("wait 0.1");
	}

	/// <summary>
	/// Handed to ScoreServer, and the score test looks in it for the fields the game sent.
	/// </summary>
	readonly System.IO.StringWriter server = new System.IO.StringWriter();

	[Fact]
	public void TheScoreGoesToTheScoreServiceAfterAMinute()
	{
		int port = FreePort();
		var service = new ScoreServer(port, server);
		service.Start();
		// Points the score host at the local service on the free port.
		Environment.SetEnvironmentVariable("WWW_HOSTS", "scores.example=127.0.0.1:" + port);
		PlayerPrefs.SetInt("LoggedIn", 1);
		PlayerPrefs.SetString("playerName", "Ana");
		GameManager gm = EnterGame();
		// After 86 seconds the game is expected to send a score of 1 with the saved player name.
		Run("wait 86");
		gm.SendScoreNow();
		WaitForAnswer();
		service.Stop();
		Assert.Contains("\"nickname\":\"Ana\"", server.ToString());
		Assert.Contains("\"score\":1", server.ToString());
		// The logged failure message must not appear when the service answers.
		Assert.False(Logged("Nisam uspeo"));
	}

	[Fact]
	public void NoScoreIsSentBeforeAMinuteOrLoginAndAMissingServiceIsLogged()
	{
		Environment.SetEnvironmentVariable("WWW_HOSTS", "scores.example=127.0.0.1:" + FreePort());
		PlayerPrefs.SetInt("LoggedIn", 1);
		GameManager gm = EnterGame();
		// Nothing is sent at 60 seconds, and nothing is sent after 86 seconds while logged out.
		Run("wait 60");
		gm.SendScoreNow();
		Assert.False(Engine.WaitingOnWeb());
		Run("wait 26");
		PlayerPrefs.SetInt("LoggedIn", 0);
		gm.SendScoreNow();
		Assert.False(Engine.WaitingOnWeb());
		PlayerPrefs.SetInt("LoggedIn", 1);
		gm.SendScoreNow();
		// Logged in after the minute, the request goes to a port nothing listens on, and its
		// failure is logged.
		WaitForAnswer();
		Assert.True(Logged("Nisam uspeo da posaljem skor"));
	}

	[Fact]
	public void TheDailyPrizeComesOnANewDayAndGrenadeCountsSurviveARestart()
	{
		// On the same day the check gives 0 each time. Backdating the last played date by a day
		// makes the next check give the daily prize.
		Assert.Equal(0, Helpers.CheckDateTime());
		Assert.Equal(0, Helpers.CheckDateTime());
		PlayerPrefs.SetString("lastPlayedDateTime", DateTime.Now.AddDays(-1).ToString());
		Assert.Equal(Constants.DAILY_PLAYER_PRIZE, Helpers.CheckDateTime());

		// A fresh start gives three frag grenades. Counts set here must outlast Restart, which
		// keeps the same settings file.
		Assert.Equal(3, Helpers.GetFragGrenade());
		Helpers.SetFragGrenade(0);
		Helpers.SetSmokeGrenade(5);
		Helpers.SetBomb("Flashbang", 4);
		Restart();
		Assert.Equal(0, Helpers.GetFragGrenade());
		Assert.Equal(5, Helpers.GetSmokeGrenade());
		Assert.Equal(4, Helpers.GetFlashbang());
		Helpers.SetBomb("Flashbang", 0);
		Assert.Equal(0, Helpers.GetFlashbang());
	}
}

/// <summary>
/// Progress bars that follow objects must draw the nearer one in front. Moving it from 5 to 60
/// units away puts it behind the one at 30.
/// </summary>
public class FollowObjectTests : GameTest
{
	[Fact]
	public void TheNearerFollowedObjectIsDrawnInFront()
	{
		GameManager gm = EnterGame();
		FollowObject far = Bar(gm, new Vector3(0, 1, 30));
		FollowObject near = Bar(gm, new Vector3(0, 1, 5));
		Run("wait 0.1");
		Assert.True(near.GetComponent<dfControl>().ZOrder > far.GetComponent<dfControl>().ZOrder);
		// The bar of an object 5 units ahead is expected to have a positive y offset.
		Assert.True(near.GetComponent<dfControl>().RelativePosition.y > 0);

		near.attach.transform.position = new Vector3(0, 1, 60);
		Run("wait 0.1");
		Assert.True(near.GetComponent<dfControl>().ZOrder < far.GetComponent<dfControl>().ZOrder);
	}

	static FollowObject Bar(GameManager gm, Vector3 position)
	{
		// Bars come from the ProgressBars pool, are placed under the game's GUI object, and each
		// gets a new object to follow.
		GameObject bar = PoolManager.Pools["ProgressBars"].Spawn(gm.progressBar, Vector3.zero, Quaternion.identity);
		bar.transform.parent = gm.GUI.transform;
		FollowObject follow = bar.GetComponent<FollowObject>();
		follow.attach = new GameObject("followed");
		follow.attach.transform.position = position;
		return follow;
	}
}
