/*
 * Passes move, fire, knife and grenade actions to CharacterAnimation, along with a hand-type code
 * found by checking which of its weapon lists holds the selected weapon.
 */
using UnityEngine;

public class PlayerNetworkController : MonoBehaviour {

	public GameObject currentActiveWeapon;
	public byte playerTeamID;
	public CharacterAnimation characterAnimation;

	//手型：1 手枪，2 双手武器，3 刀或手雷
	int get_hands_num()
	{
		WeaponScript weapon = characterAnimation.weaponManager.SelectedWeapon;
		// The lists are checked in the order two-handed, pistol, then knife or grenade, so a
		// weapon in several lists gets the first match, and a weapon in none gives 0.
		if (characterAnimation.twoHandedWeapons.Contains(weapon))
		{
			return 2;
		}
		if (characterAnimation.pistols.Contains(weapon))
		{
			return 1;
		}
		if (characterAnimation.knivesNades.Contains(weapon))
		{
			return 3;
		}
		return 0;
	}

	public void handle_Move_T(int _dir)
	{
		characterAnimation.handle_Move_total(_dir, get_hands_num());
	}

	public void handle_Fire_T(int _val)
	{
		characterAnimation.handle_fire(get_hands_num());
	}

	public void handle_Knife_T(int _val)
	{
		characterAnimation.handle_Knife_hit(get_hands_num());
	}

	public void handle_Handbomb_T(int _val)
	{
		characterAnimation.handle_handbomb_throw(get_hands_num());
	}
}
