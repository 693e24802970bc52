/*
 * Walks the player through the world level with timed axis input and checks what he meets: the
 * night-only monster generator and its reused monsters, monster hits, death and respawn, lava,
 * sounds and scenery along the path, a trap, a portal, a ladder and squeezing walls. Distances
 * come from how long an axis is held.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	/// <summary>
	/// Holds both axes for the given seconds, then releases them and waits 0.1 seconds so the
	/// player has stopped before the caller asserts.
	/// </summary>
	void Walk(float horizontal, float vertical, float seconds)
	{
		Run("axis Horizontal " + horizontal, "axis Vertical " + vertical, "wait " + seconds, "axis Horizontal 0", "axis Vertical 0", "wait 0.1");
	}

	static int ActiveMonsters()
	{
		return GameObject.FindGameObjectsWithTag("Enemy").Length;
	}

	[Fact]
	public void TheGeneratorSpawnsTwoMonstersAtNightOnly()
	{
		GameManager gm = EnterGame();
		Walk(-1, -1, 3.1f);
		Assert.Equal(0, ActiveMonsters());
		Walk(1, 1, 3.1f);

		// After 170 more seconds it is night; the same walk now spawns two monsters, and passing
		// again adds none while cantRespawn is set.
		Run("wait 170");
		Assert.False(gm.Day);
		Walk(-1, -1, 3.1f);
		Assert.Equal(2, ActiveMonsters());
		Assert.Equal(2, Object.FindObjectsOfType(typeof(FollowObject)).Length);
		EnemyGenerator generator = Find<EnemyGenerator>("EnemyGenerator");
		Assert.True(generator.cantRespawn);

		Walk(1, 1, 3.1f);
		Walk(-1, -1, 3.1f);
		Assert.Equal(2, ActiveMonsters());
	}

	[Fact]
	public void ShotMonstersDieIntoThePoolAndDropASupplement()
	{
		GameManager gm = EnterGame();
		EnemyGenerator generator = Find<EnemyGenerator>("EnemyGenerator");
		generator.spider = true;
		generator.SpawnMonster();
		Run("wait 0.1");
		GameObject[] first = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject monster in first)
		{
			monster.GetComponent<EnemyHp>().GetDamaged(100);
		}
		Assert.True(first[0].GetComponent<EnemyAI>().destroyed);
		// 1.7 seconds after dying they are inactive and a clone of gm.suplements[1] is dropped;
		// the next spawn reuses the same objects at health 100.
		Run("wait 1.7");
		Assert.Equal(0, ActiveMonsters());
		Assert.NotNull(GameObject.Find(gm.suplements[1].name + "(Clone)"));

		generator.SpawnMonster();
		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Assert.Contains(monster, first);
			Assert.Equal(100, monster.GetComponent<EnemyHp>().health);
		}
	}

	[Fact]
	public void AReusedMonsterStartsAfreshAfterDyingInLavaOrTimingOut()
	{
		EnterGame();
		EnemyGenerator generator = Find<EnemyGenerator>("EnemyGenerator");
		generator.spider = true;
		generator.SpawnMonster();
		EnemyHp[] monsters = GameObject.FindGameObjectsWithTag("Enemy").Select(m => m.GetComponent<EnemyHp>()).ToArray();
		// Lava takes 5 from the first monster, 100 down to 95.
		InLava(monsters[0]);
		monsters[1].GetDamaged(10);
		Assert.Equal(95, monsters[0].health);
		monsters[0].GetDamaged(100);
		Run("wait 250");
		Assert.Equal(0, ActiveMonsters());

		// Respawned, the damaged monster is back to moveSpeed 5 and the first again drops only to
		// 95, so both start afresh.
		generator.SpawnMonster();
		Assert.Equal(5f, monsters[1].GetComponent<EnemyAI>().moveSpeed);
		InLava(monsters[0]);
		Assert.Equal(95, monsters[0].health);
	}

	/// <summary>
	/// Pins a monster in lava at (30, 1, 0) by pointing all its path targets at one new transform
	/// there, then waits 0.1 seconds.
	/// </summary>
	void InLava(EnemyHp monster)
	{
		EnemyAI ai = monster.GetComponent<EnemyAI>();
		ai.spot1 = ai.spot2 = ai.goTo = new GameObject("spot").transform;
		monster.transform.position = ai.goTo.position = new Vector3(30, 1, 0);
		Run("wait 0.1");
	}

	[Fact]
	public void MonsterHitsWearThePlayerDownUntilHeDiesAndComesBack()
	{
		GameManager gm = EnterGame();
		Run("wait 30");
		EnemyHp monster = Monster(gm, new Vector3(0, 1, 1.5f));
		Run("wait 1.2");
		PlayerHealth health = Player.GetComponent<PlayerHealth>();
		// A monster 1.5 units ahead takes 10 of 100 health within 1.2 seconds.
		Assert.Equal(90, health.Health);
		Assert.Equal(90f, Find<dfProgressBar>("Health").Value);
		Assert.True(gm.pnlHitted.Opacity > 0.5f);

		health.Health = 10;
		Run("wait 1");
		Assert.True(gm.iAmDead);
		Assert.False(Player.GetComponent<CharacterMotorCS>().canControl);
		Assert.Equal("Time: 00:00:00", gm.lblTime.Text);
		// Switched off so it does not hit again; three seconds later the player is back at (0, 1,
		// 0) with 100 health.
		monster.gameObject.SetActive(false);

		Run("wait 3");
		Assert.False(gm.iAmDead);
		Assert.True(Player.GetComponent<BoxCollider>().enabled);
		Assert.Equal(100, health.Health);
		Assert.Equal(new Vector3(0, 1, 0), Player.transform.position);
		Assert.Equal(10, GunDefinition.FindByName("Sword").Damage);
	}

	[Fact]
	public void TheLavaHoleKillsWhoWalksIn()
	{
		GameManager gm = EnterGame();
		Walk(0, -1, 2.9f);
		Assert.True(gm.iAmDead);
		Assert.False(Find<AudioSource>("LavaHole").isPlaying);
	}

	[Fact]
	public void BurningLavaHurtsWhileInsideAndItsSoundToggles()
	{
		EnterGame();
		PlayerHealth health = Player.GetComponent<PlayerHealth>();
		Walk(1, 0, 2.85f);
		Assert.True(Find<AudioSource>("LavaBurn").isPlaying);
		// The burn takes 5 on entry and 5 a second: 100, 95, then 85 two seconds on; outside,
		// health stays 85.
		Run("wait 2");
		Assert.Equal(85, health.Health);
		Walk(-1, 0, 1);
		Run("wait 2");
		Assert.Equal(85, health.Health);
		Walk(1, 0, 1);
		Assert.False(Find<AudioSource>("LavaBurn").isPlaying);
	}

	[Fact]
	public void LavaBurnsFiveAtOnceThenFiveASecondUntilStopped()
	{
		EnterGame();
		PlayerHealth health = Player.GetComponent<PlayerHealth>();
		health.DmGByLava();
		// A second DmGByLava call does not stack: health is 95, not 90.
		health.DmGByLava();
		Assert.Equal(95, health.Health);
		Run("wait 2.01");
		Assert.Equal(85, health.Health);
		health.StopDmgByLava();
		Run("wait 3");
		Assert.Equal(85, health.Health);
	}

	[Fact]
	public void WalkingAheadPassesSoundsSegmentsMusicDoorAndWalls()
	{
		PlayerPrefs.SetFloat("MusicInBackground", 0.2f);
		GameManager gm = EnterGame();
		Assert.Equal(0.2f, gm.backgroundSlider.Value);
		// Holding forward passes a step sound at 1 s, a segment swap at 2.3 s, dimmed music at 3.8
		// s, the door at 4.8 s, the walls at 6.3 s, music back at 8.3 s and z near 89 at 12.3 s.
		Run("axis Vertical 1", "wait 1");
		Assert.Equal("Trava 1", Find<AudioSource>("Walking").clip.name);
		Run("wait 1.3");
		Assert.True(Engine.FindAny("SegmentOn").activeSelf);
		Assert.False(Engine.FindAny("SegmentOff").activeSelf);
		Run("wait 1.5");
		Assert.InRange(gm.backgroundSlider.Value, 0.01f, 0.19f);
		Run("wait 1");
		Assert.True(Find<Animation>("Door").IsPlaying("Take 001"));
		Assert.Equal("DoorOpen2", Player.audio.lastOneShot.name);
		Run("wait 1.5");
		Assert.True(Find<Animation>("Walls").isPlaying);
		Assert.Equal("Pesak (dirt) 1", Find<AudioSource>("Walking").clip.name);
		Run("wait 2");
		Assert.Equal(0.2f, gm.backgroundSlider.Value);
		Assert.Equal(0.2f, gm.CameraAudio.backgroundAudioSource.volume);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicInBackground"));
		Run("wait 4");
		Assert.Equal(89, Player.transform.position.z, 1);
	}

	[Fact]
	public void TheTrapDropsAfterThreeSecondsAndReturns()
	{
		EnterGame();
		Walk(-1, 0, 1.8f);
		GameObject block = Engine.FindAny("TrapBlock");
		// The block holds at 2.5 seconds, is gone by 3.1 with the trap collider off, and returns
		// within 20.
		Run("wait 2.5");
		Assert.True(block.activeSelf);
		Run("wait 0.6");
		Assert.False(block.activeSelf);
		Assert.False(Find<BoxCollider>("Trap").enabled);
		Run("wait 20");
		Assert.True(block.activeSelf);
	}

	[Fact]
	public void ThePortalLadderAndSqueezingWallsMoveOrKillThePlayer()
	{
		GameManager gm = EnterGame();
		Walk(1, 1, 2.7f);
		Assert.True(Player.transform.position.x < 10);

		Player.transform.position = new Vector3(0, 1, 0);
		Run("axis Horizontal -1", "axis Vertical 1", "wait 2.5");
		// On the ladder gravity is 0 and he climbs above y 3; off it he is near y 1 with gravity
		// 10.
		Assert.True(Player.transform.position.y > 3);
		Assert.Equal(0f, Player.GetComponent<CharacterMotorCS>().movement.gravity);
		Run("wait 2");
		Run("axis Horizontal 0", "axis Vertical 0", "wait 1");
		Assert.Equal(1f, Player.transform.position.y, 1);
		Assert.Equal(10f, Player.GetComponent<CharacterMotorCS>().movement.gravity);

		Player.transform.position = new Vector3(0, 1, 0);
		Walk(1, -1, 2.7f);
		Assert.True(gm.iAmDead);
	}
}
