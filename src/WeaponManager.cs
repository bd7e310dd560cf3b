using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class WeaponManager : MonoBehaviour
{
	public Camera Wep_Camera;

	#region Quick Reference vars

	PlayerNetworkController pnc;

	/// <summary>
	/// Reference to the selected weapon in the Array
	/// </summary>
	[HideInInspector]
	public WeaponScript SelectedWeapon;

	/// <summary>
	/// An int reference to our characters selected weapon.
	/// </summary>
	public int index;

	
	/// <summary>
	/// The sound the weapon makes when it comes to hand
	/// </summary>
	public AudioClip takeInAudio;

	
	#endregion

	#region Weapon Check vars
	
	/// <summary>
	/// Reference to all our weapons
	/// </summary>
	public List<WeaponScript> allWeapons;

	
	/// <summary>
	/// A default prefab reference of out primary weapon.
	/// Shouldn't have to be changed
	/// </summary>
	private GameObject defaultPrimaryWeap;

	
	/// <summary>
	/// A default prefab reference of out secondary weapon.
	/// Shouldn't have to be changed
	/// </summary>
	private GameObject defaultSecondaryWeap;

	
	/// <summary>
	/// An array of WeaponScripts found through GetComponents
	/// Reference to our available weapons when our character starts
	/// </summary>
	[HideInInspector]
	public WeaponScript[] availableWeapons;
	#endregion
	
	#region Delay/Switch Vars
	
	/// <summary>
	/// How fast can we switch from one weapon to the next?
	/// </summary>
	public float SwitchTime = 0.5f;
	
	/// <summary>
	/// Can we switch between weapons right now?
	/// </summary>
	private bool canSwitch = false;
	#endregion

	public GameObject cur_gun;

	public GameObject knife_obj;
	public GameObject handbomb_obj;

	/// <summary>
	/// This is the grenade stock restored on every Start.
	/// </summary>
	private int handbomb_Num_Total = 5;
	public int handbomb_Num_left = 0;


	private void handle_Wep_Camera()
	{
		Wep_Camera.enabled = false;

		// The weapon camera stays off for 0.4 seconds after it is called.
		Invoke("enable_Wep_Camera", 0.4f);
	}
	void enable_Wep_Camera()
	{
		Wep_Camera.enabled = true;
	}


	void Start ()
	{
		h_count = 0;
		
		handbomb_Num_left = handbomb_Num_Total;
		BattleUIControl.instance.panel_battleBtn_02_ctrl.reset_slow_false_sniper ();
		BattleUIControl.instance.panel_battleBtn_02_ctrl.handbomb_NumLeft = handbomb_Num_left;
		
		BattleUIControl.instance.show_btn_weps();
		BattleUIControl.instance.enable_collider_handbomb();
		
		// This index must be valid for allWeapons, or TakeFirstWeapon and Update throw.
		index = BattleUIControl.main_gun_01_index;

		BattleUIControl.instance.panel_battleBtn_02_ctrl.handle_show_btn_aim(index);
		
		BattleUIControl.instance.panel_battleBtn_02_ctrl.enable_joyStick();
		

		pnc = this.transform.root.gameObject.GetComponent<PlayerNetworkController>();
		//enable all children in the weapon manager
		for (int i = 0; i < transform.childCount; i++) 
		{
			transform.GetChild( i ).gameObject.SetActive(true);
		}
		
		availableWeapons = gameObject.GetComponentsInChildren<WeaponScript>();
		for (int i = 0; i < transform.childCount; i++) 
		{
			transform.GetChild( i ).gameObject.SetActive(false);
		}
		
		// Every weapon starts inactive so that only the taken weapon is shown.
		for (int i = 0; i < allWeapons.Count; i++) 
		{
			allWeapons[i].gameObject.SetActive(false);
		}
			

		
		TakeFirstWeapon(allWeapons[index].gameObject);
		
		assign_cur_gun(index);


		handle_Wep_Camera();
	}//end start
	

	
	void Update()
	{
		//If time has frozen, immediately exit the function
		if(Time.timeScale < 0.01f)
			return;
		
		//Assign the selected weapon to our character
		SelectedWeapon = allWeapons[index];



		//If our all weapons collection has less than two items, this means no quick weapon switching is available
		if(allWeapons.Count < 2)
			return;

		
	}//end update
	
	#region Functions
	/// <summary>
	/// Calls the Switch Weapons Coroutine
	/// </summary>
	/// <param name="weaponIndex">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void SwitchWeaponsByIndex( int weaponIndex )
	{
		// Picking the held weapon does nothing, so no switch coroutine restarts it.
		if(weaponIndex == index)
			return;

		// The coroutine receives the old weapon before index changes. index and cur_gun update at
		// once, but the model swap finishes only after SwitchTime.
		StartCoroutine(SwitchWeapons(allWeapons[index].gameObject, allWeapons[weaponIndex].gameObject));
		index = weaponIndex;
		BattleUIControl.instance.panel_battleBtn_02_ctrl.handle_show_btn_aim(weaponIndex);

		assign_cur_gun(weaponIndex);
	}//end switchweapons by index


	public void SwitchWeaponsByIndex_old( int weaponIndex )
	{
		if(weaponIndex == index)
			return;

		StartCoroutine(SwitchWeapons(allWeapons[index].gameObject, allWeapons[weaponIndex].gameObject));
		index = weaponIndex;
		BattleUIControl.instance.panel_battleBtn_02_ctrl.handle_show_btn_aim(weaponIndex);
	}
	

	/// <summary>
	/// Called initially on start, this function plays the long give weapon to character call.
	/// </summary>
	/// <param name="nextWeapon">
	/// A <see cref="GameObject"/>
	/// </param>
	public void TakeFirstWeapon( GameObject nextWeapon )
	{
		//play the wapon take in audio
		audio.clip = takeInAudio;
		audio.Play();
		
		nextWeapon.SetActive(true);
		nextWeapon.SendMessage ("selectWeapon");
		canSwitch = true;
	}//end take first weapon
	

	/// <summary>
	/// Main coroutine. Switches between the two weapons
	/// </summary>
	/// <param name="currentWeapon">
	/// A <see cref="GameObject"/>
	/// </param>
	/// <param name="nextWeapon">
	/// A <see cref="GameObject"/>
	/// </param>
	public IEnumerator SwitchWeapons( GameObject currentWeapon, GameObject nextWeapon )
	{
		//Disable switching for the duration of the function
		canSwitch = false;

		// deselectWeapon is sent only to a weapon that is still active.
		if(currentWeapon.activeSelf)
			currentWeapon.SendMessage ("deselectWeapon");
		yield return new WaitForSeconds (SwitchTime);
		
		//play the wapon take in audio
		audio.clip = takeInAudio;
		audio.Play();
		
		// The muzzle flash is hidden before the weapon is deactivated.
		currentWeapon.GetComponent<WeaponScript>().hide_muzzleFlash();
		currentWeapon.SetActive(false);
		
		nextWeapon.SetActive(true);
		nextWeapon.SendMessage ("selectWeapon");
		canSwitch = true;
	}//end switch weapons
	
	
	public IEnumerator SwitchWeapons_old( GameObject currentWeapon, GameObject nextWeapon )
	{
		//Disable switching for the duration of the function
		canSwitch = false;

		if(currentWeapon.activeSelf)
			currentWeapon.SendMessage ("deselectWeapon");
		yield return new WaitForSeconds (SwitchTime);
		
		//play the wapon take in audio
		audio.clip = takeInAudio;
		audio.Play();
		
		currentWeapon.SetActive(false);
		
		nextWeapon.SetActive(true);
		nextWeapon.SendMessage ("selectWeapon");
		canSwitch = true;
	}//end switch weapons

	void assign_cur_gun( int _index )
	{
		cur_gun = allWeapons[_index].gameObject;
	}
	/// <summary>
	/// This undoes fire_knife by showing cur_gun again and hiding the knife. Index 17 also resets
	/// the aim button.
	/// </summary>
	public void auto_reset__from_Knife()
	{
		cur_gun.SetActive(true);
		
		cur_gun.GetComponent<WeaponScript>().auto_to_Normal_weapon();

		knife_obj.SetActive(false);

		if( index == 17 )
		{
			BattleUIControl.instance.panel_battleBtn_02_ctrl.Reset_show_btn_aim();
		}

	}
	public void auto_reset__from_Handbomb()
	{
		cur_gun.SetActive(true);

		cur_gun.GetComponent<WeaponScript>().auto_to_Normal_weapon();
		
		handbomb_obj.SetActive(false);
		
		if( index == 17 )
		{
			BattleUIControl.instance.panel_battleBtn_02_ctrl.Reset_show_btn_aim();
		}
	}

	public void auto_reset__from_Handbomb_old()
	{
		cur_gun.SetActive(true);
		
		handbomb_obj.SetActive(false);
		
		if( index == 17 )
		{
			BattleUIControl.instance.panel_battleBtn_02_ctrl.Reset_show_btn_aim();
		}
	}
	public void fire_knife()
	{
		// The knife works only while the gun is out, so knife and grenade cannot overlap or
		// restart.
		if( !cur_gun.activeSelf )
			return;

		cur_gun.GetComponent<WeaponScript>().hide_muzzleFlash();

		pnc.handle_Knife_T(0);

		cur_gun.SetActive(false);

		knife_obj.SetActive(true);

		BattleUIControl.isStartFire = true;
		// isStartFire stays true for 0.1 seconds.
		Invoke("dis_isStartFire", 0.1f);
	}

	public void fire_handbomb()
	{
		if( !cur_gun.activeSelf )
				return;

		// An empty stock blocks the throw, so the count never goes below zero.
		if( handbomb_Num_left <= 0 )
			return;
		cur_gun.GetComponent<WeaponScript>().hide_muzzleFlash();

		handbomb_Num_left--;
		Panel_battleBtn_02.instance.handbomb_NumLeft = handbomb_Num_left;


		h_count++;

		pnc.handle_Handbomb_T(0);

		cur_gun.SetActive(false);

		handbomb_obj.SetActive(true);

		BattleUIControl.isStartFire = true;
		Invoke("dis_isStartFire", 0.1f);
	}

	public void fire_handbomb_old()
	{
		if( !cur_gun.activeSelf )
				return;
		
		h_count++;

		pnc.handle_Handbomb_T(0);

		cur_gun.SetActive(false);

		handbomb_obj.SetActive(true);

		BattleUIControl.isStartFire = true;
		Invoke("dis_isStartFire", 0.1f);
	}

	void dis_isStartFire()
	{
		BattleUIControl.isStartFire = false;
	}

	#endregion

	/// <summary>
	/// h_count is static and shared by every WeaponManager. Each Start resets it to 0.
	/// </summary>
	public static int h_count = 0;
}
