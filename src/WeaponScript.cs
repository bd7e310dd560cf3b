using UnityEngine;

public class WeaponScript : MonoBehaviour {

	public string weaponName;
	public bool aimed;

	public void hide_muzzleFlash()
	{
		GetComponent<MuzzleFlash_ctrl>().MuzzleFlash_rend.enabled = false;
	}

	public void auto_to_Normal_weapon()
	{
		aimed = false;
	}

	void selectWeapon()
	{
		print("selectWeapon " + weaponName);
	}

	void deselectWeapon()
	{
		aimed = false;
	}
}
