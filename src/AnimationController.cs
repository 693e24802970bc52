/*
 * Drives one player's weapon animations, muzzle flash, weapon sounds and projectiles, and Awake
 * picks the first-person or third-person avatar based on network ownership. Local play calls
 * ChangeWeapon, Shoot and ReloadWeapon, while remote copies learn their weapon through RPCs and
 * replay shots through NetworkShoot. Switching weapons sets animType, animWeapon, bulletSpawn and
 * weaponName, which Shoot, EndShoot, ReloadWeapon and the per-frame ReturnToRun methods then read.
 * A weapon must therefore be selected before any of those run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationController : MonoBehaviour {

	float distance;
	float maxDistance = 2f;

	GunDefinition gunSelected;

	WeaponAudio weaponAudio;
	CameraAudio cameraAudio;
	

	public GameObject weaponPos;
	public GameObject weaponPosFPS;

	[HideInInspector]
	public int networkPlayerID;

	/// <summary>
	/// Entries are always looked up by position, so reordering either array changes which clip
	/// every Play or CrossFade call uses. For example, index 22 is the rifle shot and index 27 is
	/// the swing used by type 10.
	/// </summary>
	string[] animName = {"RunGun", "RunShotgun", "RunSemiRiffle", "ReloadGun", "ReloadShotgun","ReloadSemiRiffle","RunSniper","ReloadSniper","RunBMFG","ReloadBMFG","ShootBMFG","RunBomb","ReloadBomb","ShootBomb","RunHellfire","ReloadHellfire","StaticGun","StaticRifle","StaticShotgun","StaticSniper", "StaticBMFG", "StaticBomb", "ShootGun", "ShootSniper","ShootShotgun", "ShootRifle", "StaticHellfire","SwordHit","SwordRun","SwordIdle"};
	string[] animNameOther = { "Gun", "Riffle", "DeathGun", "DeathRiffle", "RunBMFG", "DeathBMFG", "RunHellfire", "DeathHellfire", "RunBomb", "DeathBomb","Idle","IdleGun","IdleRifles","IdleRocketLauncher","IdleMinigun","IdleGrenade"
	};
	/// <summary>
	/// Copied from GunDefinition.Type when a weapon is selected. Values 1 to 10 pick the branch in
	/// Shoot, ReloadWeapon, ReturnToRun, ReturnToRunOthers and Die.
	/// </summary>
	int animType = 1;
	
	public GameObject avatar;
	public GameObject avatarFPS;
	public Camera cameraFPS;
	Animation anim;
	Animation animWeapon;
	
	GameManager gManager;
	string weaponName;
	
	/// <summary>
	/// True for the owning machine, or when there is no networkView at all. Only this copy shows
	/// the FPS avatar and camera and may receive ammo supplements.
	/// </summary>
	bool isMine;

	GameObject rocketBMFGPrefab;
	public GameObject rocketBMFG;

	GameObject rocketPrefab;

	/// <summary>
	/// Pool of ten grenades for type 8. It is created the first time that weapon fires, and its
	/// objects are reused after that.
	/// </summary>
	public GameObject[] rocket;

	Transform roketTransform;
	
	/// <summary>
	/// Set by Die and cleared 3.5 seconds later. While it is set, Update skips ReturnToRunOthers so
	/// the death clip is not replaced by run or idle crossfades.
	/// </summary>
	bool iAmOtherAndDead = false;

	GameObject bulletPrefab;

	GameObject sparcleEffect;

	GameObject bulletSpawn;
	
	HealthAndDamage hDamage;

	CharacterMotorCS charMotor;

	/// <summary>
	/// Position from the previous frame. ReturnToRunOthers compares against it to decide whether a
	/// remote player is moving.
	/// </summary>
	Vector3 oldPos = Vector3.zero;
	Vector3 lastPos = Vector3.zero;

	void Awake()
	{
		networkPlayerID = int.Parse ( Network.player.ToString () );

		gManager = GameObject.FindGameObjectWithTag ("manager").GetComponent<GameManager> ();
		hDamage = transform.GetComponent<HealthAndDamage>();
		weaponAudio = transform.GetComponent<WeaponAudio>();

		GameObject prefab = (GameObject)Resources.Load("Weapons/SparcleEffect", typeof(GameObject));

		// A single muzzle flash per controller. The weapon-change methods re-parent it onto the
		// current muzzle, and each shot shows it for 0.15 seconds.
		sparcleEffect = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);

        sparcleEffect.name = "sparcleEffect";
		
		if (networkView == null || networkView.isMine) // i am me
		{
			bulletPrefab =  (GameObject)Resources.Load ("Weapons/rocket_BMFG", typeof(GameObject));

			isMine = true;

			// From here on, anim refers to whichever avatar is visible, and every later animation
			// call goes to that avatar.
			anim = avatarFPS.animation;
			avatar.SetActive(false);
			avatarFPS.SetActive(true);
			
			cameraFPS.gameObject.SetActive(true);
		}
		else // i am someone else
		{
			isMine = false;
			
			anim = avatar.animation;
			avatarFPS.SetActive(false);
			avatar.SetActive(true);
			
			cameraFPS.gameObject.SetActive(false);

			// Remote copies fetch the motor here. The local copy fetches it lazily in ReturnToRun.
			charMotor = GetComponent<CharacterMotorCS>();
		}
		cameraAudio = transform.FindChild ("Main Camera").GetComponent<CameraAudio> ();
	}
	
	void Start () 
	{	
	
	}

	[RPC]
	void AskForMyWeapon(NetworkViewID netID)
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");

		foreach (GameObject go in players) 
		{
			if(go.networkView.viewID == netID)
			{
				go.networkView.RPC("YourWeaponIs", RPCMode.Others, netID, go.GetComponent<AnimationController>().weaponName);
			}
		}
	}

	[RPC]
	void YourWeaponIs(NetworkViewID netID, string yourWeaponName)
	{
		// The RPC reaches every copy of this player object, so only the one whose view ID matches
		// applies the weapon.
		if (netID == networkView.viewID) 
		{
			weaponName = yourWeaponName;
			gunSelected = GunDefinition.FindByName (yourWeaponName);

			ChangeWeaponOthers ();

			// Type 6 (grenades) keeps its current sound.
			if(gunSelected.Type != 6)
			{
				weaponAudio.ChangeSound(weaponName);
			}
		}
	}
	
	
	/// <summary>
	/// Dispatches on animType. Most branches notify remote copies, start the shot sound, tell
	/// GameManager about the shot and show the muzzle flash for 0.15 seconds. Type 6 sends nothing
	/// over the network and only stores the remaining grenade count. Type 9 does nothing, and type
	/// 10 only notifies GameManager and plays the swing.
	/// </summary>
	public void Shoot()
	{
		switch(animType)
		{
		case 1: // riffle
			ShootOverNetwork();

			weaponAudio.StartShooting();

			gManager.AutomaticShootFromAnimController();

			sparcleEffect.SetActive(true);
				
			Invoke("StopSparcleEffect",0.15f);

			anim.Play(animName[22]);
			animWeapon.Play("Shoot");
			break;
		case 2: // shotgun
			ShootOverNetwork();

			weaponAudio.StartShooting();

			gManager.AutomaticShootFromAnimController();
			
			sparcleEffect.SetActive(true);
			anim.Play(animName[24]);

			Invoke("StopSparcleEffect",0.15f);
			break;
		case 3: // semi riffle
			ShootOverNetwork();

			weaponAudio.StartShooting();

			gManager.AutomaticShootFromAnimController();
			
			sparcleEffect.SetActive(true);
			anim.Play(animName[25]);
			Invoke("StopSparcleEffect",0.15f);

			break;
		case 4: // sniper
			ShootOverNetwork();

			weaponAudio.StartShooting();

			anim.Play(animName[23]);

			// The flash is hidden while GameManager reports the sniper view as visible.
			if(!gManager.IsSniperVisibleForSparkle())
			{
				sparcleEffect.SetActive(true);

				Invoke("StopSparcleEffect",0.15f);
			}

			// SniperStrong hides the scope and leaves the follow-up to EndShoot, which plays the
			// sniper reload clip. Other snipers re-enable shooting at once.
			if(weaponName == "SniperStrong")
			{
				gManager.HideSniper();
			}
			else
			{
				gManager.CallCanShootFromAnimController();
			}

			break;
		case 5: // BMFG
			ShootOverNetwork();

			weaponAudio.StartShooting();

			// Because the field is cleared after each launch, every shot here builds a new rocket
			// from the prefab, which is loaded once and cached. bulletSpawn is also moved to the
			// launcher's muzzle.
			if(rocketBMFG == null)
			{
				if(rocketBMFGPrefab == null)
				{
					rocketBMFGPrefab =  (GameObject)Resources.Load ("Weapons/rocket_BMFG", typeof(GameObject));
				}

				bulletSpawn = weaponPosFPS.transform.FindChild("Rocket_Launcher_BMFG").GetComponent<WeaponPos>().vrh.gameObject;

				rocketBMFG = (GameObject)Instantiate(rocketBMFGPrefab, bulletSpawn.transform.position, bulletSpawn.transform.rotation);

				rocketBMFG.GetComponent<WeaponBehaviour>().SetAnimController(this);

				rocketBMFG.name = "rocket_BMFG";
			}

			rocketBMFG.transform.position = bulletSpawn.transform.position;
			rocketBMFG.transform.rotation = bulletSpawn.transform.rotation;
			rocketBMFG.SetActive(true);
			
			rocketBMFG.rigidbody.AddForce(bulletSpawn.transform.forward * 900);

			// Drops the reference so the rocket already in flight is not repositioned by the next
			// shot.
			rocketBMFG = null;

			anim.Play(animName[10]);
			break;
		case 6: // grenades & bombs, pay attention 
			// Records how many grenades of this kind remain; ChangeWeaponLocal reads the total
			// back. For example, BulletsNow 1 and BulletsMax 2 store 3. The throw itself happens
			// later in BombShoot.
			switch(gunSelected.Name)
			{
			case "Frag_Grenade":
				Helpers.SetFragGrenade(gunSelected.BulletsNow + gunSelected.BulletsMax);
				break;
			case "SmokeGrenade":
				Helpers.SetSmokeGrenade(gunSelected.BulletsNow + gunSelected.BulletsMax);
				break;
			case "Flashbang":
				Helpers.SetFlashbang(gunSelected.BulletsNow + gunSelected.BulletsMax);
				break;
			}
			
			anim.Play(animName[13]);
			break;
		case 7: // hellfire
			ShootOverNetwork();

			weaponAudio.StartShooting();

			gManager.AutomaticShootFromAnimController();
			sparcleEffect.SetActive(true);

			Invoke("StopSparcleEffect",0.15f);
			break;
		case 8: // shotgun 2
			ShootOverNetwork();
			weaponAudio.StartShooting();
			
			// The ten grenades are parented under a new empty object and start inactive.
			if(rocket.Length == 0)
			{
				GameObject go = new GameObject();

				if(rocketPrefab == null)
				{
					rocketPrefab = (GameObject)Resources.Load ("Weapons/Grenade_AMO", typeof(GameObject));
				}

				roketTransform = weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;

				rocket = new GameObject[10];

				for(int i = 0; i < 10; i++)
				{			
					rocket[i] = (GameObject)Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
					rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(this);
					rocket[i].transform.parent = go.transform;
					rocket[i].SetActive(false);
					rocket[i].name = "Grenade_AMO";
				}
			}
			
			// Finds the first inactive pooled grenade. If all 10 are in flight, index ends at -1
			// and no grenade is fired, though the shot is still counted below.
			int index = -1;
			bool ok = false;
			
			do
			{
				index++;
				
				if(!rocket[index].activeInHierarchy)
				{
					ok = true;
				}
				
				// When only the last slot is free, ok is already true by this point, so index
				// stays at 9 and that grenade fires.
				if(index == 9 && !ok)
				{
					ok = true;
					index = -1;
				}
				
			}while(!ok);
			
			if(index >= 0)
			{
				rocket[index].transform.position = roketTransform.position;
				rocket[index].transform.rotation = roketTransform.rotation;
				rocket[index].SetActive(true);

				// A reused grenade may still carry velocity from its last flight, so it is zeroed
				// before the new force of 1000 is applied.
				rocket[index].rigidbody.velocity = Vector3.zero;
				rocket[index].rigidbody.AddForce(roketTransform.forward * 1000);
			}

			gManager.AutomaticShootFromAnimController();

			break;
		case 10: // minigun
			gManager.AutomaticShootFromAnimController();
			anim.CrossFade(animName[27]);
			break;
		case 9: // sword
			break;
		}
	}
	/// <summary>
	/// Clones the held grenade at the muzzle, hides the held copy and launches the clone with force
	/// 900. The "(Clone)" suffix is trimmed so ExplosionPosition and ReceiveExplosionHit can match
	/// it by name. EndShoot shows the held grenade again if any remain.
	/// </summary>
	public void BombShoot()
	{
		GameObject go = (GameObject)Instantiate(bulletSpawn, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
		go.GetComponent<WeaponPos>().vrh.gameObject.layer = LayerMask.NameToLayer ("Default");
		bulletSpawn.SetActive(false);
		go.name = go.name.Remove(go.name.Length - 7);
		go.SetActive(true);
		go.GetComponent<WeaponBehaviour>().enabled = true;
		go.GetComponent<WeaponBehaviour>().SetAnimController(this);
		go.AddComponent<Rigidbody>();
		
		go.rigidbody.velocity = Vector3.zero;
		go.rigidbody.AddForce(go.transform.forward * 900);

		gManager.CallCanShootFromAnimController ();
	}

	public void SwordSound()
	{
		weaponAudio.ChangeSound ("Sword");
		weaponAudio.StartShooting ();
	}

	/// <summary>
	/// Casts a ray from the main camera through GameManager's accuracy point, up to 3 units. Damage
	/// applies only to Enemy-tagged objects closer than maxDistance (2). A hit at 2.5 units, for
	/// example, deals no damage.
	/// </summary>
	public void HitByMelee () 
	{
		RaycastHit hit = new RaycastHit ();
		Ray r = Helpers.GetMainCameraGO().camera.ScreenPointToRay(gManager.GetSpotByAccuracy());
		
		if (Physics.Raycast (r, out hit, 3f)) 
		{	
			if(hit.transform.tag == "Enemy")
			{
				distance = hit.distance;
				
				if(distance < maxDistance)
				{
					hit.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
				}
			}	
		}	
	}
	public void StopWeaponAudioFromGM()
	{
		weaponAudio.StopShooting ();
	}
	/// <summary>
	/// Runs at the end of a shot. BMFG plays its reload clip, and SniperStrong plays the sniper
	/// reload clip. A grenade shows the held grenade again only while BulletsNow is above zero.
	/// </summary>
	public void EndShoot()
	{
		if (animType != 5) 
		{
			if(gunSelected.Type == 4 && gunSelected.Name == "SniperStrong")
			{
				anim.Play(animName[7]);
			}
			else
			{
				if(gunSelected.Type == 6 && gunSelected.BulletsNow > 0)
				{
					bulletSpawn.SetActive(true);
				}
			}
		}
		else 
		{
			anim.Play(animName[9]);
		}
	}

	/// <summary>
	/// Cancelling also drops any other queued stops. After a quick burst, the flash goes off at the
	/// first scheduled stop.
	/// </summary>
	void StopSparcleEffect()
	{
		CancelInvoke ("StopSparcleEffect");
		sparcleEffect.SetActive(false);
	}

	/// <summary>
	/// Type 8 reuses the semi-rifle reload clip. Types 9 and 10 play nothing.
	/// </summary>
	public void ReloadWeapon()
	{
		switch(animType)
		{
		case 1:
			anim.Play(animName[3]);
			animWeapon.Play("Reload");
			break;
		case 2:
			anim.Play(animName[4]);
			animWeapon.Play("Reload");
			break;
		case 3:
			anim.Play(animName[5]);
			animWeapon.Play("Reload");
			break;
		case 4:// sniper
			anim.Play(animName[7]);
			animWeapon.Play("Reload");
			break;
		case 5: // BMFG
			anim.Play(animName[9]);
			break;
		case 6: // grenades & bombs, pay attention
			anim.Play(animName[12]);
			break;
		case 7: // hellfire
			anim.Play(animName[15]);
			break;
		case 8:
			anim.Play(animName[5]);
			animWeapon.Play("Reload");
			break;
		}
	}

	/// <summary>
	/// The local copy returns to run or idle only while Constants.CAN_SHOOT is set. Remote copies
	/// do so every frame unless they are in the death window.
	/// </summary>
	void Update () 
	{
		if (isMine) 
		{
			if(Constants.CAN_SHOOT)
			{
				ReturnToRun();
			}
		}
		else
		{
			if(!iAmOtherAndDead)
			{
				ReturnToRunOthers();
			}
		}

	}


	/// <summary>
	/// Each frame, crossfades to a run or static clip according to CharacterMotorCS's moving flag.
	/// Type 8 shares the semi-rifle clips, and BMFG idle uses Play instead of CrossFade. It then
	/// tells the camera audio whether the player is walking.
	/// </summary>
	void ReturnToRun()
	{
		if(Constants.CAN_SHOOT)
		{
			if(charMotor == null)
			{
				charMotor  = GetComponent<CharacterMotorCS>();
			}	

			bool isMove = charMotor.GetisMovingForAnimationController ();

			switch(animType)
			{
			case 1: // riffle
				if(isMove)
				{
					anim.CrossFade(animName[0]);
				}
				else
				{
					anim.CrossFade(animName[16]);
				}
				break;
			case 2: // shotgun
				if(isMove)
				{
					anim.CrossFade(animName[1]);
				}
				else
				{
					anim.CrossFade(animName[18]);
				}
				break;
			case 3: // semi riffle
				if(isMove)
				{
					anim.CrossFade(animName[2]);
				}
				else
				{
					anim.CrossFade(animName[17]);
				}
				break;
			case 4: // sniper
				if(isMove)
				{
					anim.CrossFade(animName[6]);
				}
				else
				{
					anim.CrossFade(animName[19]);
				}
				break;
			case 5: // BMFG
				if(isMove)
				{
					anim.CrossFade(animName[8]);
				}
				else
				{
					anim.Play(animName[20]);
				}
				break;
			case 6: // grenades & bombs, pay attention
				if(isMove)
				{
					anim.CrossFade(animName[11]);
				}
				else
				{
					anim.CrossFade(animName[21]);
				}
				break;
			case 7: // hellfire
				if(isMove)
				{
					anim.CrossFade(animName[14]);
				}
				else
				{
					anim.CrossFade(animName[26]);
				}
				break;
			case 8: // shotgun 2
				if(isMove)
				{
					anim.CrossFade(animName[2]);
				}
				else
				{
					anim.CrossFade(animName[17]);
				}
				break;
			case 10: // minigun
				if (isMove) {
					// Type 10 never interrupts a swing in progress; it switches to run or idle
					// only after the swing ends.
					if(!anim.IsPlaying(animName[27])) anim.CrossFade(animName[28]);
				}
				else
				{
					if(!anim.IsPlaying(animName[27])) anim.CrossFade(animName[29]);
				}
				break;
			}

			cameraAudio.WalkOrStop(isMove);
		}
	}
	/// <summary>
	/// Movement is inferred from position change since the previous frame, with a threshold of 0.1
	/// units per frame. A remote player moving 0.05 units per frame therefore shows idle. Type 10
	/// has no case here, so its clip is left as it is.
	/// </summary>
	void ReturnToRunOthers()
	{
		bool isMove = false;

		if(Vector3.Distance(oldPos, transform.position) > 0.1f)
		{
			isMove = true;
		}
		
		oldPos = transform.position;

		switch(animType)
		{
		case 1: // riffle
			if(isMove)
			{
				anim.CrossFade(animNameOther[0]);
			}
			else
			{
				anim.CrossFade(animNameOther[11]);
			}
			break;
		case 2: // shotgun
			if(isMove)
			{
				anim.CrossFade(animNameOther[1]);
			}
			else
			{
				anim.CrossFade(animNameOther[12]);
			}
			break;
		case 3: // semi riffle
			if(isMove)
			{
				anim.CrossFade(animNameOther[1]);
			}
			else
			{
				anim.CrossFade(animNameOther[12]);
			}
			break;
		case 4: // sniper
			if(isMove)
			{
				anim.CrossFade(animNameOther[1]);
			}
			else
			{
				anim.CrossFade(animNameOther[12]);
			}
			break;
		case 5: // BMFG
			if(isMove)
			{
				anim.CrossFade(animNameOther[4]);
			}
			else
			{
				anim.CrossFade(animNameOther[13]);
			}
			break;
		case 6: // grenades & bombs, pay attention
			if(isMove)
			{
				anim.CrossFade(animNameOther[0]);
			}
			else
			{
				anim.CrossFade(animNameOther[15]);
			}
			break;
		case 7: // hellfire
			if(isMove)
			{
				anim.CrossFade(animNameOther[6]);
			}
			else
			{
				anim.CrossFade(animNameOther[14]);
			}
			break;
		case 8: // shotgun 2
			if(isMove)
			{
				anim.CrossFade(animNameOther[1]);
			}
			else
			{
				anim.CrossFade(animNameOther[13]);
			}
			break;
		case 9: // sword
			if(isMove)
			{
				anim.CrossFade(animNameOther[1]);
			}
			else
			{
				anim.CrossFade(animNameOther[13]);
			}
			break;
		}

		cameraAudio.WalkOrStop(isMove);
	}
	/// <summary>
	/// Relays the end of the reload clip to GameManager so shooting can resume.
	/// </summary>
	public void EndOfGunReload()
	{
		gManager.CanShootAfterReload();
	}

	

	public void ChangeWeapon(GunDefinition gundef)
	{
		gunSelected = gundef;
		
		ChangeWeaponLocal();
	}

	void ChangeWeaponLocal()
	{
		// CheckHand shows the matching child of weaponPosFPS, hides the others and sets
		// weaponName, animWeapon and animType. It returns null when no child has the gun's name.
		GameObject aW = CheckHand (gunSelected.Name);

		if(aW != null)
		{
			bulletSpawn = aW.GetComponent<WeaponPos>().vrh.gameObject;
			
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;

			if(gunSelected.Type == 10)
			{
				anim.Play(animName[27]);
			}
		}
		else
		{
			string path = GetPath(gunSelected.Name);

			GameObject go = (GameObject)Instantiate((GameObject)Resources.Load(path, typeof(GameObject)), weaponPosFPS.transform.position, weaponPosFPS.transform.rotation);

			// Instantiate appends "(Clone)", which is seven characters. Trimming it lets CheckHand
			// find this child by gun name on the next switch.
			go.name = go.name.Remove(go.name.Length - 7);
			go.transform.parent = weaponPosFPS.transform;
			
			
			go.GetComponent<WeaponPos>().renderedObject.layer = 4;
			go.GetComponent<WeaponPos>().vrh.gameObject.layer = 4;
			
			weaponName = go.name;
			animWeapon = go.animation;
			animType = gunSelected.Type;
			bulletSpawn = go.GetComponent<WeaponPos>().vrh.gameObject;
			
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;


			// This runs only when the weapon is first instantiated. It splits the stored grenade
			// total into clip and reserve. A total of 5 with a clip of 2 gives Now 2 and Max 3,
			// while a total of 1 gives Now 1 and Max 0.
			if(gunSelected.Type == 6)
			{			
				int i = 0;

				switch(gunSelected.Name)
				{
				case "Frag_Grenade":
					i = Helpers.GetFragGrenade();
					break;
				case "SmokeGrenade":
					i = Helpers.GetSmokeGrenade();
					break;
				case "Flashbang":
					i = Helpers.GetFlashbang();
					break;
				}
				
				if(i > gunSelected.BulletsInClip)
				{
					gunSelected.BulletsNow = gunSelected.BulletsInClip;
					gunSelected.BulletsMax = i - gunSelected.BulletsInClip;
				}
				else
				{
					gunSelected.BulletsNow = i;
					gunSelected.BulletsMax = 0;
				}
				
				anim.Play(animName[11]);
			}

			if(gunSelected.Type == 10)
			{
				anim.Play(animName[27]);
			}
		}

		if(gunSelected.Type != 6)
		{
			weaponAudio.ChangeSound(gunSelected.Name);
		}
	}
	/// <summary>
	/// Remote counterpart of ChangeWeaponLocal, working under weaponPos. It does no layer change
	/// and no grenade count bookkeeping.
	/// </summary>
	void ChangeWeaponOthers()
	{
		GameObject aW = CheckHandOthers (gunSelected.Name);

		if(aW != null)
		{
			aW.SetActive(true);
			bulletSpawn = aW.GetComponent<WeaponPos>().vrh.gameObject;
			
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
		}
		else
		{
			string path = GetPath(gunSelected.Name);
			GameObject go = (GameObject)Instantiate((GameObject)Resources.Load(path, typeof(GameObject)), weaponPos.transform.position, weaponPos.transform.rotation);

			go.name = go.name.Remove(go.name.Length - 7);
			go.transform.parent = weaponPos.transform;

			weaponName = go.name;
			animWeapon = go.animation;
			animType = gunSelected.Type;
			bulletSpawn = go.GetComponent<WeaponPos>().vrh.gameObject;
			
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
		}
	}

	/// <summary>
	/// Every path is "Weapons/" followed by the gun name, so a new weapon needs its own case here.
	/// Names not listed get an empty path.
	/// </summary>
	string GetPath(string gunName)
	{
		string path = string.Empty;

		switch (gunName) 
		{
			case "AK47":
				path = "Weapons/AK47";
				break;
			case "AK47_spec":
				path = "Weapons/AK47_spec";
				break;
			case "DesertEagle":
				path = "Weapons/DesertEagle";
				break;
			case "DesertEagleGold":
				path = "Weapons/DesertEagleGold";
				break;
			case "DesertEagleRegular":
				path = "Weapons/DesertEagleRegular";
				break;
			case "Flashbang":
				path = "Weapons/Flashbang";
				break;
			case "Frag_Grenade":
				path = "Weapons/Frag_Grenade";
				break;
			case "Glock":
				path = "Weapons/Glock";
				break;
			case "Grenade_Launcher":
				path = "Weapons/Grenade_Launcher";
				break;
			case "Hellfire":
				path = "Weapons/Hellfire";
				break;
			case "M16_spec":
				path = "Weapons/M16_spec";
				break;
			case "Rocket_Launcher_BMFG":
				path = "Weapons/Rocket_Launcher_BMFG";
				break;
			case "Shotgun":
				path = "Weapons/Shotgun";
				break;
			case "SmokeGrenade":
				path = "Weapons/SmokeGrenade";
				break;
			case "SniperStrong":
				path = "Weapons/SniperStrong";
				break;
			case "SniperWeak":
				path = "Weapons/SniperWeak";
				break;
			case "SPAS":
				path = "Weapons/SPAS";
				break;
			case "Sword":
				path = "Weapons/Sword";
				break;
			case "SwordDiamond":
				path = "Weapons/SwordDiamond";
				break;
		}

		return path;
	}
	[RPC]
	void ChangeWeaponOnRoomLevel(string name, int level)
	{
		weaponName = name;
		gunSelected = GunDefinition.FindByName(weaponName);
		ChangeWeaponOthers ();
		
		if(gunSelected.Type != 6)
		{
			weaponAudio.ChangeSound(weaponName);
		}
	}
	/// <summary>
	/// Scans every child under weaponPosFPS. A grenade is shown only while BulletsNow is above
	/// zero, but the weapon fields are set either way. Every non-matching active child is hidden.
	/// </summary>
	GameObject CheckHand(string searchedWeapon)
	{
		GameObject returnObject = null;
		for (int i = 0; i < weaponPosFPS.transform.childCount; i++)
		{
			if(weaponPosFPS.transform.GetChild(i).name == searchedWeapon)
			{
				returnObject = weaponPosFPS.transform.GetChild(i).gameObject;
				
				if(gunSelected.Type != 6)
				{
					returnObject.SetActive(true);
				}
				else
				{
					if(gunSelected.BulletsNow > 0)
					{
						returnObject.SetActive(true);						
					}
				}
				
				weaponName = returnObject.name;
				animWeapon = returnObject.animation;
				animType = gunSelected.Type;
			}
			else
			{
				if(weaponPosFPS.transform.GetChild(i).gameObject.activeInHierarchy)
				{
					weaponPosFPS.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		return returnObject;
	}
	/// <summary>
	/// Same scan under the third-person weaponPos, except that the match is always shown.
	/// </summary>
	GameObject CheckHandOthers(string searchedWeapon)
	{
		GameObject returnObject = null;
		for (int i = 0; i < weaponPos.transform.childCount; i++)
		{
			if(weaponPos.transform.GetChild(i).name == searchedWeapon)
			{
				returnObject = weaponPos.transform.GetChild(i).gameObject;
				returnObject.SetActive(true);
				
				weaponName = returnObject.name;
				animWeapon = returnObject.animation;
				animType = gunSelected.Type;
			}
			else
			{
				if(weaponPos.transform.GetChild(i).gameObject.activeInHierarchy)
				{
					weaponPos.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		
		return returnObject;
	}

	/// <summary>
	/// Chooses the blast radius from the projectile's name, defaulting to 2. Damages every
	/// Enemy-tagged object within that radius other than this player, using the currently selected
	/// gun's damage. For example, for Grenade_AMO the radius is 4, so an enemy 3.9 units away is
	/// hit.
	/// </summary>
	public void ExplosionPosition(GameObject goHitPoz)
	{
		float colliderRadius = 2;
		
		switch(goHitPoz.name)
		{
		case "rocket_BMFG":
			colliderRadius = 5f;
			break;
		case "Grenade_AMO":
			colliderRadius = 4f;
			break;
		case "Flashbang":
			colliderRadius = 5f;
			break;
		case "Frag_Grenade":
			colliderRadius = 5f;
			break;
		case "SmokeGrenade":
			colliderRadius = 5f;
			break;
		}
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject go in enemies)
		{
			if(Vector3.Distance(go.transform.position, goHitPoz.transform.position) <= colliderRadius && go != gameObject)
			{
				go.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Spawns an effect at the hit point and removes it after 2 seconds. A flashbang also triggers
	/// GameManager's flash on this machine, and smoke uses its own prefab. Names not listed do
	/// nothing.
	/// </summary>
	[RPC]
	void ReceiveExplosionHit(string attName, string bullName, float x, float y, float z)
	{
		Vector3 hitPos = new Vector3(x,y,z);
		
		switch(bullName)
		{
		case "rocket_BMFG":
		{
			GameObject prefab = (GameObject)Resources.Load ("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(prefab, hitPos, Quaternion.identity);
			Destroy(go, 2f);
			break;
		}
		case "Grenade_AMO":
		{
			GameObject prefab = (GameObject)Resources.Load ("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(prefab, hitPos, Quaternion.identity);
			Destroy(go, 2f);
			break;
		}
		case "Flashbang":
		{
			GameObject prefab = (GameObject)Resources.Load ("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(prefab, hitPos, Quaternion.identity);
			Destroy(go, 2f);
			
			gManager.BombFlashbang();
			break;
		}
		case "Frag_Grenade":
		{
			GameObject prefab = (GameObject)Resources.Load ("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(prefab, hitPos, Quaternion.identity);
			Destroy(go, 2f);
			break;
		}
		case "SmokeGrenade":
		{
			GameObject prefab = (GameObject)Resources.Load ("Weapons/Bombs/SmokeBomb", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(prefab, hitPos, Quaternion.identity);
			Destroy(go, 2f);
			break;
		}
		}
	}
	
	/// <summary>
	/// Crossfades to the death clip for the current animType; types 9 and 10 have none. It then
	/// blocks ReturnToRunOthers for 3.5 seconds.
	/// </summary>
	public void Die()
	{
		iAmOtherAndDead = true;
		
		switch(animType)
			{
			case 1: // riffle
				anim.CrossFade(animNameOther[2]);
				break;
			case 2: // shotgun
			case 3:
			case 4:
			case 8:
				anim.CrossFade(animNameOther[3]);
				break;
			case 5: // BMFG
				anim.CrossFade(animNameOther[5]);
				break;
			case 6: // grenades & bombs, pay attention
				anim.CrossFade(animNameOther[9]);
				break;
			case 7: // hellfire
				anim.CrossFade(animNameOther[7]);
				break;
			}
		
		Invoke ("IAmOtherAndNotDead", 3.5f);
	}
	
	void IAmOtherAndNotDead()
	{
		iAmOtherAndDead = false;
	}
	
	/// <summary>
	/// Only the local player adds a clip to every gun and refreshes the ammo display. The return
	/// value tells the caller whether that happened.
	/// </summary>
	public bool AddSupplement()
	{
		if (isMine) 
		{
			GunDefinition.AddKlipToAll();

			gManager.ShowBullets();
		}
		
		return isMine;
	}
	
	public void ReturnFromOptions()
	{
		weaponAudio.ReturnFromOptions ();
	}
	#region === SEND SHOOT OVER NETWORK ===
	public void ShootOverNetwork()
	{
		// Offline play sends nothing.
		if(Network.isServer || Network.isClient)
			networkView.RPC("NetworkShoot", RPCMode.Others);
	}

	[RPC]
	void NetworkShoot()
	{
		AnimShootOthers ();

		if (gunSelected.Type != 6) 
		{
			weaponAudio.StartShooting();
		}
	}

	void AnimShootOthers()
	{
		// Skipped until a weapon has been received for this copy.
		if (gunSelected != null) 
		{
			switch (gunSelected.Type) 
			{
			case 1: // riffle
				sparcleEffect.SetActive (true);		
				Invoke ("StopSparcleEffect", 0.15f);
				break;
			case 2: // shotgun
			case 3: // semi riffle
			case 4: // sniper
			case 8: // shotgun 2
				sparcleEffect.SetActive (true);		
				Invoke ("StopSparcleEffect", 0.15f);
				break;
			case 5: // BMFG
				break;
			case 6: // grenades & bombs, pay attention
				break;
			case 7: // hellfire
				sparcleEffect.SetActive (true);		
				Invoke ("StopSparcleEffect", 0.15f);
				break;
			}
		}
	}
	#endregion

	public void RefreshWeaponSound()
	{
		weaponAudio.RefreshWeaponSound();
	}

	public void ShootEmptyWeaponSound()
	{
		weaponAudio.ChangeWeaponSound ("EmptyWeapon");
		weaponAudio.StartShooting ();
	}
}
