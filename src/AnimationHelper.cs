/*
 * Relays reload-end, shot-end, bomb-throw, melee-hit and swing-sound calls to the
 * AnimationController on the root object, which is found once in Start.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour {

	AnimationController animController;

	void Start () 
	{
		animController = transform.root.GetComponent<AnimationController>();
	}

	public void EndReload()
	{
		animController.EndOfGunReload();
	}

	public void EndShoot()
	{
		animController.EndShoot();
	}
	public void BombShoot()
	{
		animController.BombShoot();
	}
	public void HitByMelee()
	{
		animController.HitByMelee();
	}
	public void SwordWoosh()
	{
		animController.SwordSound();
	}
}
