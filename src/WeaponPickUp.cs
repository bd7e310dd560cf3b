/*
 * Stores the last GameObject passed to AssignWeapon; no code here reads it.
 */
using UnityEngine;

public class WeaponPickUp : MonoBehaviour {

	public GameObject WeaponToPick;

	public void AssignWeapon(GameObject weapon)
	{
		WeaponToPick = weapon;
	}
}
