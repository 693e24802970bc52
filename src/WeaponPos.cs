using UnityEngine;

/// <summary>
/// Sits on a weapon model: vrh is the muzzle, where shots, flashes and thrown bombs start.
/// </summary>
public class WeaponPos : MonoBehaviour
{
	public Transform vrh;
	public GameObject renderedObject;
}
