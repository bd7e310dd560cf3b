/*
 * Fires the selected weapon automatically and tracks its ammo. Start fetches this weapon's
 * WeaponData from Pool_Weapon by its position in WeaponManager.allWeapons. While this weapon is
 * selected and can_auto_fire is true, Update calls Fire at most once per fireRate. Each shot
 * raycasts from the main camera, sends ApplyDamage to what it hits, starts the muzzle flash and
 * passes the shot to PlayerNetworkController.
 */
using UnityEngine;
using CS2WebServer.DataStruct;

public class WeaponScript : MonoBehaviour {

	public string weaponName;
	public bool aimed;
	public float fireRate = 0.15f;
	public float reloadTime = 2f;
	public int bulletsLeft;
	public int bulletsInReserve;

	WeaponManager weaponManager;
	WeaponData weaponData;
	float nextFireTime;

	void Start()
	{
		weaponManager = transform.root.GetComponentInChildren<WeaponManager>();
		weaponData = Pool_Weapon.weaponDataDict[weaponManager.allWeapons.IndexOf(this)];
		bulletsLeft = weaponData.maxBulletPerClip;
		bulletsInReserve = weaponData.maxBullet - weaponData.maxBulletPerClip;
	}

	void Update()
	{
		if (weaponManager.SelectedWeapon != this || !BattleUIControl.can_auto_fire)
			return;
		if (bulletsLeft <= 0 || Time.time < nextFireTime)
			return;
		Fire();
	}

	void Fire()
	{
		nextFireTime = Time.time + fireRate;
		bulletsLeft--;

		Transform cam = Camera.main.transform;
		RaycastHit hit;
		// Layer mask 1 means only colliders on layer 0, Default, are hit, up to 10000 units away.
		if (Physics.Raycast(cam.position, cam.forward, out hit, 10000f, 1))
		{
			hit.collider.SendMessage("ApplyDamage", weaponData.damage);
		}
		GetComponent<MuzzleFlash_ctrl>().start_MuzzleFlash(0f);
		transform.root.GetComponent<PlayerNetworkController>().handle_Fire_T(0);

		// A reload is scheduled only when the clip empties, and firing waits meanwhile because
		// bulletsLeft is 0.
		if (bulletsLeft == 0 && bulletsInReserve > 0)
		{
			Invoke("Reload", reloadTime);
		}
	}

	void Reload()
	{
		// With 30 per clip and 20 in reserve, the clip gets 20 and the reserve drops to 0.
		bulletsLeft = Mathf.Min(weaponData.maxBulletPerClip, bulletsInReserve);
		bulletsInReserve -= bulletsLeft;
	}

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
