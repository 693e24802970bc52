/*
 * Plays the level through the host. Each test enters the game from the main menu with EnterGame,
 * drives it with Run commands (clicks, keys and waits), and then checks the resulting objects,
 * labels and ammo counts. Tests that need other weapons call GunDefinition.ActivateByName before
 * EnterGame, so the level starts with those weapons owned. GameTest resets the game's static state
 * between tests, so one test's weapons and ammo do not carry into the next. Monster spawns pooled
 * monsters at chosen places ahead of the player.
 */
using UnityEngine;
using Xunit;

public class GameLevelTests : GameTest
{
	[Fact]
	public void TheLevelStartsWithThePlayerAtTheSpawnArmed()
	{
		GameManager gm = EnterGame();
		// The spawn stands one unit above the origin, with the sword first in the weapon scroller
		// and its ammo label reading 1/1.
		Assert.Equal(new Vector3(0, 1, 0), Player.transform.position);
		Assert.Same(Player.transform.FindChild("Main Camera").GetComponent<Camera>(), gm.MainCamera);
		Assert.Equal("Sword", Find<dfPanel>("Scroller").Controls[0].name);
		Assert.Equal("1/1", Find<dfLabel>("lblAmmo").Text);
		Assert.True(gm.hud.activeInHierarchy);
		Assert.True(gm.pnlOptions.activeInHierarchy);
	}

	[Fact]
	public void DayTurnsToNightAndBackWhileTheClockRuns()
	{
		GameManager gm = EnterGame();
		// Waits add up from entry: 18.5 here, 87.5 when the time label is read, 172.5 when night
		// is checked and 262.5 when day two is checked.
		Run("wait 18.5");
		Assert.True(Find<Animation>("Vrata").IsPlaying("Take 001"));
		Assert.StartsWith("thunder", Find<AudioSource>("Thunder").lastOneShot.name);
		Assert.StartsWith("graffiti", Find<MeshRenderer>("Graffiti0").material.name);

		Run("wait 69");
		Assert.Equal("Time: 00:01:05", gm.lblTime.Text);
		Run("wait 85");
		Assert.False(gm.Day);
		Assert.True(gm.noc.activeSelf);
		Assert.False(gm.dan.activeSelf);
		Assert.Equal("mesec", gm.mesec.renderer.material.name);
		// At night the SunAndMoon spinner is expected to turn backward.
		Assert.False(Find<SpinAround>("SunAndMoon").rotateForward);

		Run("wait 90");
		Assert.True(gm.Day);
		Assert.Equal("Day: 2", gm.lblDays.Text);
		Assert.Equal("sunce", gm.mesec.renderer.material.name);
	}

	[Fact]
	public void KeysAndButtonsSwitchTheOwnedWeapons()
	{
		// Activating weapons before EnterGame makes the level start with them owned. AK47 is the
		// one held at start, with a full 30-round clip.
		GunDefinition.ActivateByName("AK47");
		GunDefinition.ActivateByName("SniperStrong");
		GameManager gm = EnterGame();
		Assert.Equal("AK47", gm.GunDefinition.Name);
		Assert.Equal("30/30", Find<dfLabel>("lblAmmo").Text);
		Assert.Equal("AK47", Find<dfLabel>("lblWeaponName").Text);

		// The short wait lets the switch reach the labels. The sniper then shows 1 in the clip and
		// 10 spare, with the scope button shown and reload hidden.
		Run("key Comma", "wait 0.02");
		Assert.Equal("SniperStrong", gm.GunDefinition.Name);
		Assert.Equal("SniperStrong", Find<dfLabel>("lblWeaponName").Text);
		Assert.Equal("1/10", Find<dfLabel>("lblAmmo").Text);
		Assert.True(gm.btnSniper.IsVisible);
		Assert.False(gm.btnReload.IsVisible);

		// Two btnPlus clicks from SniperStrong must reach Sword, and Period followed by btnMinus
		// must reach AK47. This pins the cycle order of the three owned weapons.
		Run("click btnPlus", "click btnPlus");
		Assert.Equal("Sword", gm.GunDefinition.Name);
		Run("key Period", "click btnMinus");
		Assert.Equal("AK47", gm.GunDefinition.Name);
		Assert.False(gm.btnSniper.IsVisible);
		Assert.True(gm.btnReload.IsVisible);
	}

	[Fact]
	public void AShotDamagesTheEnemyInTheCrosshairOrHolesTheWall()
	{
		GunDefinition.ActivateByName("AK47");
		GameManager gm = EnterGame();
		EnemyHp target = Monster(gm, new Vector3(0, 1, 12));
		// The short wait comes before the shot. One AK47 round takes the monster from 100 to 80
		// health and the clip from 30 to 29.
		Run("wait 0.1", "click btnShoot");
		Assert.Equal(80, target.health);
		Assert.Equal("29/30", Find<dfLabel>("lblAmmo").Text);
		Assert.Equal("AK47", Player.audio.clip.name);

		// With the monster inactive, the next shot flies on to the wall. It leaves a hole near z
		// 89.49 that is gone after about three seconds.
		target.gameObject.SetActive(false);
		Run("click btnShoot");
		GameObject hole = GameObject.Find("BulletHole(Clone)");
		Assert.Equal(89.49f, hole.transform.position.z, 2);
		Run("wait 3.1");
		Assert.False(hole.activeSelf);
	}

	[Fact]
	public void AnEmptyClipReloadsAndAnEmptyWeaponOnlyClicks()
	{
		GunDefinition.ActivateByName("AK47");
		GameManager gm = EnterGame();
		Run("click btnShoot", "wait 0.2");
		// With the clip empty and 40 spare, a shot starts a reload that blocks shooting. After 1.6
		// seconds the clip holds 30 and 40 − 30 = 10 remain.
		gm.GunDefinition.BulletsNow = 0;
		gm.GunDefinition.BulletsMax = 40;
		Run("click btnShoot");
		Assert.False(Constants.CAN_SHOOT);
		Run("wait 1.6");
		Assert.True(Constants.CAN_SHOOT);
		Assert.Equal("30/10", Find<dfLabel>("lblAmmo").Text);

		// With nothing left in the clip or in spare, the shot only plays EmptyWeapon and the clip
		// stays at 0.
		gm.GunDefinition.BulletsNow = 0;
		gm.GunDefinition.BulletsMax = 0;
		Run("click btnShoot");
		Assert.Equal("EmptyWeapon", Player.audio.clip.name);
		Assert.Equal(0, gm.GunDefinition.BulletsNow);
	}

	[Fact]
	public void TheShotgunCastsSixPellets()
	{
		GunDefinition.ActivateByName("SPAS");
		GameManager gm = EnterGame();
		EnemyHp target = Monster(gm, new Vector3(0, 1, 3));
		Run("wait 0.1", "click btnShoot");
		// Six pellets at 7 damage each give 100 − 42 = 58, while the clip loses only one shell, 5
		// to 4.
		Assert.Equal(100 - 6 * 7, target.health);
		Assert.Equal("4/5", Find<dfLabel>("lblAmmo").Text);
	}

	[Fact]
	public void TheScopeNarrowsTheViewUntilTheSniperFires()
	{
		GunDefinition.ActivateByName("SniperStrong");
		GameManager gm = EnterGame();
		// Scoping narrows the field of view to 20, and firing drops the scope back to 65. After
		// the reload, the clip of 1 is refilled from the spare, 10 down to 9.
		Run("click btnSniper");
		Assert.True(gm.sniper.IsVisible);
		Assert.Equal(20f, gm.MainCamera.fieldOfView);
		Run("click btnShoot");
		Assert.False(gm.sniper.IsVisible);
		Assert.Equal(65f, gm.MainCamera.fieldOfView);
		Run("wait 2");
		Assert.Equal("1/9", Find<dfLabel>("lblAmmo").Text);
	}

	[Fact]
	public void ProjectilesAndBlastsHurtWithinTheirRadius()
	{
		GunDefinition.ActivateByName("Rocket_Launcher_BMFG");
		GameManager gm = EnterGame();
		// Measured from the near monster, aside is about 4.5 units off (√(4² + 2²)) and must die,
		// while far is about 7.3 units off (√(7² + 2²)) and must keep 100 health.
		EnemyHp near = Monster(gm, new Vector3(0, 1, 20));
		EnemyHp aside = Monster(gm, new Vector3(4, 1, 22));
		EnemyHp far = Monster(gm, new Vector3(7, 1, 22));
		Run("click btnShoot", "wait 1.5");
		Assert.True(near.health <= 0 || near.GetComponent<EnemyAI>().destroyed);
		Assert.True(aside.GetComponent<EnemyAI>().destroyed);
		Assert.Equal(100, far.health);
	}

	[Fact]
	public void TheSwordHitsOnlyWithinTwoUnits()
	{
		GameManager gm = EnterGame();
		// A monster 1.9 units ahead loses 25 to one swing. Moved to 3.2 units, beyond two, it is
		// still at 75 after a second swing.
		EnemyHp close = Monster(gm, new Vector3(0, 1, 1.9f));
		Run("click btnShoot", "wait 0.6");
		Assert.Equal(75, close.health);
		close.transform.position = new Vector3(0, 1, 3.2f);
		Run("wait 0.5", "click btnShoot", "wait 0.6");
		Assert.Equal(75, close.health);
	}

	[Fact]
	public void AThrownBombLeavesTheHandAndExplodes()
	{
		GunDefinition.ActivateByName("Frag_Grenade");
		GameManager gm = EnterGame();
		EnemyHp target = Monster(gm, new Vector3(0, 1, 9));
		Assert.Equal("Frag_Grenade", gm.GunDefinition.Name);
		Run("click btnShoot", "wait 1.5");
		// The player starts with 3 frag grenades, so one throw leaves 2 and an empty hand. The
		// monster 9 units ahead must be destroyed by the blast.
		Assert.Equal(2, Helpers.GetFragGrenade());
		Assert.False(gm.GunDefinition.BulletsNow > 0);
		Assert.True(target.GetComponent<EnemyAI>().destroyed);
	}
}
