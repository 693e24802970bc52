/*
 * Registers blank placeholder clips and materials for the audio and skin paths, then builds the
 * effect, projectile, weapon, player and monster objects and hands each to Engine.AddAsset under a
 * path. A single explosion object is built first and handed to both projectiles and every weapon,
 * so they all share it. Monsters, supplements, the enemy bar and the two labels are also kept in
 * static fields; these stay null until Register has run.
 */
using UnityEngine;

/// <summary>
/// The prefabs the code loads or the levels refer to, built in code, and blank placeholder art
/// for every clip and material path the code loads.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// Filled by Register in the order zombie, Pauk, yeti, zombieGreen, DarkMan.
	/// </summary>
	public static GameObject[] monsters;
	public static GameObject[] suplements;
	public static GameObject enemyBar;
	public static GameObject playerLabel;
	public static GameObject scoreLabel;

	/// <summary>
	/// The empty name is the clip WeaponAudio maps an unknown weapon to.
	/// </summary>
	static readonly string[] sounds = {
		"", "Button 1", "BLOCK JUNGLE master1 ogg", "Kasa", "DoorOpen2", "door_opening", "Beton 1", "Metal 1",
		"Pesak (dirt) 1", "Sneg 1", "Trava 1", "Daske 1", "Voda 1", "Bol 1", "Bol 2", "Bol 3", "AK47 single",
		"AK47", "M16", "Pistolj 2", "Glock", "Pumparica 2", "Bazuka 2", "Grenade launcher", "Sniper 2",
		"Gatling GUN LOOP", "Minigun solo", "SwordWoosh", "EmptyWeapon"
	};

	/// <summary>
	/// Each of these is added below to the first-person avatar as a 1-second clip with no further
	/// names.
	/// </summary>
	static readonly string[] playerClips = {
		"RunGun", "RunShotgun", "RunSemiRiffle", "RunSniper", "RunBMFG", "RunBomb", "RunHellfire", "StaticGun",
		"StaticRifle", "StaticShotgun", "StaticSniper", "StaticBMFG", "StaticBomb", "StaticHellfire", "SwordRun", "SwordIdle"
	};

	public static void Register()
	{
		// Each path is "Audio/muzika/" plus the entry, so the empty entry registers plain
		// "Audio/muzika/".
		foreach (string sound in sounds)
		{
			LevelKit.Placeholder<AudioClip>("Audio/muzika/" + sound);
		}
		// With i from 1 to 11 this gives Day1 to Day11 and Night1 to Night11, but skin0 to skin10,
		// because the skin index is i - 1.
		for (int i = 1; i <= 11; i++)
		{
			LevelKit.Placeholder<AudioClip>("Audio/Dnevna/Day" + i);
			LevelKit.Placeholder<AudioClip>("Audio/Nocna/Night" + i);
			LevelKit.Placeholder<Material>("AvatarSkins/skin" + (i - 1));
		}
		for (int i = 1; i <= 3; i++)
		{
			LevelKit.Placeholder<AudioClip>("Audio/Grmljavina/thunder" + i);
		}
		foreach (string creep in new[] { "Spider", "Darkman", "Yeti", "Zombie" })
		{
			LevelKit.Placeholder<AudioClip>("Audio/Kripovi/" + creep);
		}
		LevelKit.Placeholder<Material>("AvatarSkins/skinHited");
		LevelKit.Placeholder<Material>("Mesec/sunce");
		LevelKit.Placeholder<Material>("Mesec/mesec");

		// The explosion is registered once and then passed to both projectiles and every weapon
		// below.
		GameObject explosion = Effect("eksplozija", "blast", "dim", "trunje");
		Engine.AddAsset("Weapons/Bombs/eksplozija", explosion);
		Engine.AddAsset("Weapons/Bombs/SmokeBomb", Effect("SmokeBomb", "dim"));
		GameObject sparcle = new GameObject("SparcleEffect");
		sparcle.AddComponent<MuzzleFlashAnimate>();
		sparcle.AddComponent<MeshRenderer>();
		Engine.AddAsset("Weapons/SparcleEffect", sparcle);
		GameObject hole = new GameObject("BulletHole");
		hole.AddComponent<BulletHole>();
		hole.AddComponent<MeshRenderer>();
		Engine.AddAsset("Weapons/BulletHole", hole);
		// The number passed as the WeaponBehaviour type is 5 for the rocket, 8 for the grenade
		// ammo and 6 for a thrown bomb in Weapon. Both projectiles turn gravity off on their
		// Rigidbody.
		GameObject rocket = Projectile("rocket_BMFG", 5, explosion);
		rocket.AddComponent<Rigidbody>().useGravity = false;
		LevelKit.Make("dim rakete", rocket.transform);
		Engine.AddAsset("Weapons/rocket_BMFG", rocket);
		GameObject grenade = Projectile("Grenade_AMO", 8, explosion);
		grenade.AddComponent<Rigidbody>().useGravity = false;
		Engine.AddAsset("Weapons/Grenade_AMO", grenade);
		// Registers one model per GunDefinition.AllGuns entry, for example "Weapons/AK47" for a
		// gun named AK47.
		foreach (GunDefinition gun in GunDefinition.AllGuns)
		{
			Engine.AddAsset("Weapons/" + gun.Name, Weapon(gun, explosion));
		}
		// The single-player player is built without networking extras; only the multiplayer one
		// gets HealthAndDamage and a RadarMarker.
		Engine.AddAsset("SinglePlayer/PlayerMaze", Player("PlayerMaze", false));
		Engine.AddAsset("Multiplayer/Player", Player("Player", true));

		monsters = new GameObject[] { Monster("zombie"), Monster("Pauk"), Monster("yeti"), Monster("zombieGreen"), Monster("DarkMan") };
		suplements = new GameObject[] { Asset(new GameObject("HealthSupplement")), Asset(new GameObject("AmmoSupplement")) };
		// The enemy bar runs from 0 to 100 and is 60 by 8, and it gets a FollowObject.
		dfProgressBar bar = new GameObject("EnemyBar").AddComponent<dfProgressBar>();
		bar.MaxValue = 100;
		bar.Size = new Vector2(60, 8);
		bar.gameObject.AddComponent<FollowObject>();
		enemyBar = Asset(bar.gameObject);
		// The player label is a panel whose Drag_PlayerLabel is given the panel's own child label
		// as _label.
		dfPanel label = new GameObject("PlayerLabel").AddComponent<dfPanel>();
		Drag_PlayerLabel drag = label.gameObject.AddComponent<Drag_PlayerLabel>();
		drag._label = LevelKit.Label("lblPlayerName", label.transform, string.Empty);
		playerLabel = Asset(label.gameObject);
		scoreLabel = Asset(new GameObject("lblPNameDM").AddComponent<dfLabel>().gameObject);
	}

	/// <summary>
	/// Registers the object under "Prefabs/" plus its name, for example "Prefabs/zombie". It
	/// returns the same object so calls can be nested inline.
	/// </summary>
	static GameObject Asset(GameObject go)
	{
		Engine.AddAsset("Prefabs/" + go.name, go);
		return go;
	}

	/// <summary>
	/// Adds one empty child per part name; the explosion, for example, gets blast, dim and trunje.
	/// </summary>
	static GameObject Effect(string name, params string[] parts)
	{
		GameObject effect = new GameObject(name);
		foreach (string part in parts)
		{
			LevelKit.Make(part, effect.transform);
		}
		return effect;
	}

	static GameObject Projectile(string name, int type, GameObject explosion)
	{
		GameObject projectile = new GameObject(name);
		WeaponBehaviour behaviour = projectile.AddComponent<WeaponBehaviour>();
		behaviour.type = type;
		behaviour.explosionPrefab = explosion;
		// A trigger box 0.3 units on each side, so the projectile reports overlaps instead of
		// being stopped by what it hits.
		BoxCollider box = projectile.AddComponent<BoxCollider>();
		box.size = Vector3.one * 0.3f;
		box.isTrigger = true;
		projectile.AddComponent<AudioSource>();
		return projectile;
	}

	/// <summary>
	/// A weapon model with its muzzle, vrh; a throwable's muzzle is the bomb itself, ready to be thrown.
	/// </summary>
	static GameObject Weapon(GunDefinition gun, GameObject explosion)
	{
		GameObject weapon = new GameObject(gun.Name);
		WeaponPos pos = weapon.AddComponent<WeaponPos>();
		pos.renderedObject = LevelKit.Make("model", weapon.transform);
		pos.renderedObject.AddComponent<MeshRenderer>();
		// Type 6 is the throwable case. A type-6 projectile is parented 0.4 in front of the model,
		// and its WeaponBehaviour is disabled so the held bomb does not run it. It carries its own
		// WeaponPos whose vrh is itself.
		if (gun.Type == 6)
		{
			GameObject bomb = Projectile(gun.Name, 6, explosion);
			bomb.GetComponent<WeaponBehaviour>().enabled = false;
			bomb.AddComponent<WeaponPos>().vrh = bomb.transform;
			bomb.transform.parent = weapon.transform;
			bomb.transform.localPosition = new Vector3(0, 0, 0.4f);
			pos.vrh = bomb.transform;
		}
		else
		{
			// Other weapons get an empty muzzle child at the same 0.4 forward offset.
			pos.vrh = LevelKit.Make("vrh", weapon.transform, new Vector3(0, 0, 0.4f)).transform;
		}
		// Every weapon gets a 0.2-second Shoot clip and a 1-second Reload clip.
		LevelKit.Animated(weapon, LevelKit.Clip("Shoot", 0.2f), LevelKit.Clip("Reload", 1f));
		return weapon;
	}

	static GameObject Player(string name, bool networked)
	{
		GameObject player = new GameObject(name);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		// A 1 by 2 by 1 trigger box alongside the CharacterController, so it detects overlaps
		// without adding a second solid collider.
		BoxCollider body = player.AddComponent<BoxCollider>();
		body.size = new Vector3(1, 2, 1);
		body.isTrigger = true;
		player.AddComponent<CharacterMotorCS>();
		player.AddComponent<MobileFPSInputController>();
		player.AddComponent<PlayerHealth>();
		player.AddComponent<AudioSource>();
		player.AddComponent<NetworkView>();
		player.AddComponent<WeaponAudio>();
		if (networked)
		{
			player.AddComponent<HealthAndDamage>();
			player.AddComponent<RadarMarker>();
		}

		// The view camera sits 0.8 above the player's origin and is tagged MainCamera.
		GameObject camera = LevelKit.Make("Main Camera", player.transform, new Vector3(0, 0.8f, 0));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<NetworkView>();
		CameraAudio cameraAudio = camera.AddComponent<CameraAudio>();
		// Four child speakers, one per CameraAudio field; only the background speaker is made with
		// the flag true.
		cameraAudio.audioSourceWalking = LevelKit.Speaker(LevelKit.Make("Walking", camera.transform), false);
		cameraAudio.backgroundAudioSource = LevelKit.Speaker(LevelKit.Make("Background", camera.transform), true);
		cameraAudio.thunderAudioSource = LevelKit.Speaker(LevelKit.Make("Thunder", camera.transform), false);
		cameraAudio.doorAudioSource = LevelKit.Speaker(LevelKit.Make("Door", camera.transform), false);
		Camera cameraFPS = LevelKit.Add<Camera>("CameraFPS", camera.transform);

		// The first-person arms are a child of the camera, 0.2 below and 0.2 in front, so they
		// turn with the view.
		GameObject avatarFPS = LevelKit.Make("avatarFPS", camera.transform, new Vector3(0, -0.2f, 0.2f));
		avatarFPS.AddComponent<AnimationHelper>();
		Animation animation = LevelKit.Animated(avatarFPS);
		foreach (string clip in playerClips)
		{
			animation.AddClip(LevelKit.Clip(clip, 1f), clip);
		}
		// Reload clips last 1.5 seconds and carry EndReload; shoot clips last 0.3 and carry
		// EndShoot. ShootBomb lasts 0.6 and SwordHit 0.5, each with its own pair of names.
		foreach (string clip in new[] { "ReloadGun", "ReloadShotgun", "ReloadSemiRiffle", "ReloadSniper", "ReloadBMFG", "ReloadBomb", "ReloadHellfire" })
		{
			animation.AddClip(LevelKit.Clip(clip, 1.5f, "EndReload"), clip);
		}
		foreach (string clip in new[] { "ShootGun", "ShootSniper", "ShootShotgun", "ShootRifle", "ShootBMFG" })
		{
			animation.AddClip(LevelKit.Clip(clip, 0.3f, "EndShoot"), clip);
		}
		animation.AddClip(LevelKit.Clip("ShootBomb", 0.6f, "BombShoot", "EndShoot"), "ShootBomb");
		animation.AddClip(LevelKit.Clip("SwordHit", 0.5f, "SwordWoosh", "HitByMelee"), "SwordHit");
		LevelKit.Add<SkinnedMeshRenderer>("Avatar_FPS", avatarFPS.transform);
		GameObject weaponPosFPS = LevelKit.Make("weaponPosFPS", avatarFPS.transform, new Vector3(0.2f, 0, 0.4f));

		// The third-person avatar hangs from the player rather than the camera, with its weapon
		// slot at (0.3, 0.3, 0.6).
		GameObject avatar = LevelKit.Make("avatar", player.transform);
		LevelKit.Add<SkinnedMeshRenderer>("avatar", LevelKit.Make("model", avatar.transform).transform);
		GameObject weaponPos = LevelKit.Make("weaponPos", avatar.transform, new Vector3(0.3f, 0.3f, 0.6f));

		// The controller is given both avatars, the FPS camera and both weapon slots, so it can
		// reach both views.
		AnimationController controller = player.AddComponent<AnimationController>();
		controller.avatar = avatar;
		controller.avatarFPS = avatarFPS;
		controller.cameraFPS = cameraFPS;
		controller.weaponPos = weaponPos;
		controller.weaponPosFPS = weaponPosFPS;
		return player;
	}

	/// <summary>
	/// Builds an enemy tagged Enemy with Walk (1 s), Attack (1 s, with HitEnemy) and Death (1.5 s)
	/// clips, then registers it under Prefabs/ by name.
	/// </summary>
	static GameObject Monster(string name)
	{
		GameObject monster = new GameObject(name);
		monster.tag = "Enemy";
		monster.AddComponent<CharacterController>();
		monster.AddComponent<AudioSource>();
		monster.AddComponent<RadarMarker>();
		LevelKit.Animated(monster, LevelKit.Clip("Walk", 1f), LevelKit.Clip("Attack", 1f, "HitEnemy"), LevelKit.Clip("Death", 1.5f));
		monster.AddComponent<EnemyAI>();
		monster.AddComponent<EnemyHp>();
		LevelKit.Add<SkinnedMeshRenderer>("model", monster.transform);
		return Asset(monster);
	}
}
