/*
 * Handles the battle buttons through a static instance that Awake sets. Jump and crouch change the
 * static flags on BattleUIControl. The aim button flips the selected weapon's aimed flag and tells
 * JoystickControl whether sniper aiming is on. The weapon buttons open choose_wep_frame for slot 1
 * or 2.
 */
using UnityEngine;

public class Panel_battleBtn_02 : MonoBehaviour {

	public static Panel_battleBtn_02 instance;

	public int handbomb_NumLeft;

	public GameObject btn_aim;
	public SelectGun btn_main_wp;
	public SelectGun btn_assitant_wp;
	public JoystickControl joystickControl;
	public WeaponManager wpManager;
	public choose_Wep_frame choose_wep_frame;

	void Awake () {
		instance = this;
	}

	//只有狙击枪(17)有瞄准按钮
	public void handle_show_btn_aim(int _index)
	{
		// Switching to any other weapon also clears sniper aiming on the joystick, but leaves the
		// weapon's aimed flag as it is.
		btn_aim.SetActive(_index == 17);
		if (_index != 17)
		{
			reset_slow_false_sniper();
		}
	}

	public void Reset_show_btn_aim()
	{
		btn_aim.SetActive(true);
		wpManager.SelectedWeapon.aimed = false;
		reset_slow_false_sniper();
	}

	public void reset_slow_false_sniper()
	{
		joystickControl.reset_false_sniper_aiming();
	}

	public void btn_aim_click()
	{
		WeaponScript weapon = wpManager.SelectedWeapon;
		weapon.aimed = !weapon.aimed;
		if (weapon.aimed)
		{
			joystickControl.reset_true_sniper_aiming();
		}else {
			joystickControl.reset_false_sniper_aiming();
		}
	}

	public void enable_joyStick()
	{
		joystickControl.gameObject.SetActive(true);
	}

	public void btn_into__main_wp()
	{
		choose_wep_frame.contrl_show_on_Enter(1);
	}

	public void btn_into__assitant_wp()
	{
		choose_wep_frame.contrl_show_on_Enter(2);
	}

	public void decide_all_wep_show()
	{
		// Both slots map their stored index through the same conversion that BattleUIControl uses
		// for the main gun.
		btn_main_wp.gunID = totalALL_net.auto_Value_to_Main_and_Assitant(totalALL_net.Main_wp_index);
		btn_assitant_wp.gunID = totalALL_net.auto_Value_to_Main_and_Assitant(totalALL_net.Assitant_wp_index);
	}

	public void btn_jump()
	{
		BattleUIControl.isStartJump = true;
		// The jump flag stays true for 0.2 s. A second press inside that time queues a second
		// reset, and the first reset clears the flag for both.
		Invoke("reset_jump", 0.2f);
	}

	void reset_jump()
	{
		BattleUIControl.isStartJump = false;
	}

	public void btn_crouch()
	{
		// Each press flips the flag, and nothing resets it on a timer.
		BattleUIControl.isStartCrouch = !BattleUIControl.isStartCrouch;
	}
}
