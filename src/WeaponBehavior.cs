using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	// Whether the player owns this weapon; set in the scene.
	public bool haveWeapon;
}
