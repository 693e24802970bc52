/*
 * Drives a fired projectile. On enable it builds an attached explosion whose blast, smoke and
 * debris children stay hidden until impact. Hitting anything outside the shooter's hierarchy plays
 * the sound, halts the body, shows the particles and schedules StopUpdate, which hides the object.
 * Projectiles that hit nothing time out after ten seconds. A rocket stores itself in its
 * AnimationController's rocketBMFG field when hidden.
 */
using UnityEngine;

public class WeaponBehaviour : MonoBehaviour
{

	AnimationController animController;

	/// <summary>
	/// Only 5, 6 and 8 change behaviour here: 5 uses the rocket trail child, 6 skips the timeout
	/// and the gravity reset, and 8 turns gravity on when enabled.
	/// </summary>
	public int type = 5;//0 shotgun,1 pistol,2 ak47,3 m4,4 awp,5 rakete

	public GameObject explosionPrefab;
	
	GameObject explosion;
	GameObject partikliExplozija;
	GameObject partikliDim;
	GameObject partikliKomadici;
	GameObject tragRakete;
	
	void Start ()
	{
		// OnEnable runs before Start on first activation, so the explosion is normally built there
		// and this block is skipped.
		if(explosion==null)
		{
			explosion = (GameObject)Object.Instantiate (explosionPrefab, transform.position, transform.rotation);
			explosion.transform.parent = transform;
			explosion.SetActive(false);
			
			if (explosion.transform.FindChild ("blast") != null)
			{
				partikliExplozija = explosion.transform.FindChild ("blast").gameObject;
				partikliExplozija.SetActive(false);
			}
			
			if (explosion.transform.FindChild ("dim") != null)
			{
				partikliDim = explosion.transform.FindChild ("dim").gameObject;
				partikliDim.SetActive(false);
			}
			if (explosion.transform.FindChild ("trunje") != null)
			{
				partikliKomadici = explosion.transform.FindChild ("trunje").gameObject;
				partikliKomadici.SetActive(false);
			}
		}
		
		if (type == 5)
		{
			tragRakete = transform.FindChild("dim rakete").gameObject;
		}
	}

	public	void SetAnimController(AnimationController animCtrl)
	{
		animController = animCtrl;
	}

	void OnEnable () 
	{
		// Volume is reread on every enable, so a changed setting applies to the next shot.
		CameraAudio c=FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
		audio.volume=c.SoundEffects;

		if (explosion == null)
		{
			explosion = (GameObject)Object.Instantiate (explosionPrefab, transform.position, transform.rotation);
			explosion.transform.parent = transform;
			
			if (explosion.transform.FindChild ("blast") != null)
			{
				partikliExplozija = explosion.transform.FindChild ("blast").gameObject;
				partikliExplozija.SetActive(false);
			}
			
			if (explosion.transform.FindChild ("dim") != null)
			{
				partikliDim = explosion.transform.FindChild ("dim").gameObject;
				partikliDim.SetActive(false);
			}
			if (explosion.transform.FindChild ("trunje") != null)
			{
				partikliKomadici = explosion.transform.FindChild ("trunje").gameObject;
				partikliKomadici.SetActive(false);
			}
			
			if (type == 5)
			{
				tragRakete = transform.FindChild("dim rakete").gameObject;
			}
		}
		
		if (type == 5)
		{
			tragRakete.SetActive (true);
		}
		
		if (type == 8) 
		{
			rigidbody.useGravity = true;
		}
		
		// StopUpdate cancels every pending StopUpdate call, so whichever fires first ends the
		// projectile: this timeout or the impact timer.
		if (type != 6) 
		{
			Invoke("StopUpdate",10f);
		}
		
		if(partikliExplozija!=null)
			partikliExplozija.SetActive (false);
		if(partikliDim!=null)
			partikliDim.SetActive (false);
		if(partikliKomadici!=null)
			partikliKomadici.SetActive (false);
	}
	
	void StopUpdate()
	{
		audio.Stop();
		CancelInvoke("StopUpdate");	
		
		if(partikliExplozija!=null)
			partikliExplozija.SetActive (false);
		if(partikliDim!=null)
			partikliDim.SetActive (false);
		if(partikliKomadici!=null)
			partikliKomadici.SetActive (false);
		
		if(type!=6)	
			rigidbody.useGravity = false;
		
		gameObject.SetActive(false);
		
		// Stores the now inactive rocket in the controller's rocketBMFG field.
		if(type==5)
			animController.rocketBMFG = gameObject;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(type==5){
			tragRakete.SetActive(false);
		}
		
		if(animController!=null){
			// Compares root objects so hits on the shooter's own colliders are ignored.
			if(other.transform.root.gameObject!=animController.gameObject){
				audio.Play();
				rigidbody.useGravity=false;

				if(partikliExplozija!=null)
					partikliExplozija.SetActive (true);
				
				if(partikliDim!=null)
					partikliDim.SetActive (true);
				
				if(partikliKomadici!=null)
					partikliKomadici.SetActive (true);
				rigidbody.velocity=Vector3.zero;
				
				// Impact delay depends on the object name: SmokeGrenade lingers 10 s, Frag_Grenade
				// 1.2 s, and everything else 2 s.
				switch(transform.name)
				{
				case "SmokeGrenade":
				Invoke("StopUpdate",10f);
				break;
				case "Frag_Grenade":
				Invoke("StopUpdate",1.2f);
				break;
				default:
				Invoke("StopUpdate",2f);
				break;
				}
			}
			animController.ExplosionPosition(gameObject);
		}
	}
}
