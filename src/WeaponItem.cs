/*
 * Offers this weapon to the player's WeaponPickUp when a Player-tagged collider enters its
 * trigger, and clears that pending pick on exit if it still refers to this object.
 */
using UnityEngine;

/// <summary>
/// Simple script
/// </summary>
public class WeaponItem : MonoBehaviour 
{

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "Player")
		{
			WeaponPickUp pickupRef = other.transform.root.GetComponent<WeaponPickUp>();
			pickupRef.AssignWeapon(gameObject);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.transform.root.tag == "Player")
		{
			WeaponPickUp pickupRef = other.transform.root.GetComponent<WeaponPickUp>();
			// The check leaves WeaponToPick alone when it already refers to another object.
			if(pickupRef.WeaponToPick == gameObject)
			{
				pickupRef.WeaponToPick = null;
			}
		}
	}
}
