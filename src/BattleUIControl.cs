/*
 * Runs the battle screen's panels and the local player's team choice through a static instance
 * that Awake sets. Start resets the player's Photon custom property TeamID to 0 and caches the
 * main gun index. The team panel then gets one bar per name, and clicking a team button writes
 * TeamID 1 or 2 back to that same property. The static flags, such as isStartJump and
 * isStartCrouch, are shared with Panel_battleBtn_02, which sets them.
 */
using UnityEngine;

public class BattleUIControl : MonoBehaviour {

	public static BattleUIControl instance;

	public Panel_battleBtn_02 panel_battleBtn_02_ctrl;
	public Panel_ZhenYin panel_zhenYin_ctrl;
	public GameObject panel_battle;
	public GameObject panel_selectTeam;
	public GameObject panel_battleMenu;
	public GameObject panel_setup;
	public GameObject oneSelectTeamBarGO;
	public Transform selectTeamBarParent;
	public BoxCollider btn_handbomb;

	public static bool isStartJump;
	public static bool isStartCrouch;
	public static bool isStartFire;
	public static bool can_auto_fire;
	public static bool isShowChangeWeapons;
	public static int main_gun_01_index;
	public static int roundDuration = 300;

	public byte mapID;
	public byte gameMode;

	void Awake () {
		instance = this;
	}

	void Start () {
		initLocalPlayerData();
	}

	public void initLocalPlayerData()
	{
		// The hashtable holds only TeamID, so only that key of the player's custom properties is
		// written and any other keys are left as they were.
		ExitGames.Client.Photon.Hashtable playerProps = new ExitGames.Client.Photon.Hashtable();
		playerProps["TeamID"] = (byte)0;
		PhotonNetwork.player.SetCustomProperties(playerProps);

		main_gun_01_index = totalALL_net.auto_Value_to_Main_and_Assitant(totalALL_net.Main_wp_index);
	}

	public void showEnterBattle()
	{
		panel_battle.SetActive(true);
	}

	public void setEnterMap(byte mapID, byte gameMode)
	{
		this.mapID = mapID;
		this.gameMode = gameMode;
	}

	public void setSelectTeamInfo(byte mapID, string[] cNames, string[] tNames)
	{
		panel_selectTeam.SetActive(true);

		// Either array may be null, and then that team gets no bars. Each team's order counts from
		// 0, so both columns start at y 0.
		if (cNames != null)
		{
			for (int i = 0; i < cNames.Length; i++)
			{
				createSelectTeamBar(1, cNames[i], i);
			}
		}
		if (tNames != null)
		{
			for (int i = 0; i < tNames.Length; i++)
			{
				createSelectTeamBar(2, tNames[i], i);
			}
		}
	}

	private void createSelectTeamBar(byte teamID, string playerName, int order)
	{
		GameObject bar = Instantiate(oneSelectTeamBarGO) as GameObject;
		bar.transform.parent = selectTeamBarParent;
		// Team 1 bars go to x -300 and any other team to x 300. Each row steps 60 units down, so
		// the third name (order 2) sits at y -120.
		bar.transform.localPosition = new Vector3(teamID == 1 ? -300f : 300f, -order * 60f, 0f);
		bar.tag = "barSelectTeam";
		bar.SetActive(true);
		((OneSelectTeamBar)bar.GetComponent(typeof(OneSelectTeamBar))).setTeamBarInfo(teamID, playerName);
	}

	//选择阵营：警察 1，匪徒 2
	public void clickSelectTeam(GameObject btn)
	{
		// Any button other than the bandit button, null included, picks team 1.
		byte teamID = 1;
		if (btn == panel_zhenYin_ctrl.btn_choose_bandit_obj)
		{
			teamID = 2;
		}

		ExitGames.Client.Photon.Hashtable playerProps = new ExitGames.Client.Photon.Hashtable();
		playerProps["TeamID"] = teamID;
		PhotonNetwork.player.SetCustomProperties(playerProps);
	}

	public void show_btn_weps()
	{
		panel_battleBtn_02_ctrl.btn_main_wp.gameObject.SetActive(true);
		panel_battleBtn_02_ctrl.btn_assitant_wp.gameObject.SetActive(true);
		panel_battleBtn_02_ctrl.decide_all_wep_show();
	}

	public void enable_collider_handbomb()
	{
		btn_handbomb.enabled = true;
	}

	public void enable_Panel_battleMenu()
	{
		panel_battleMenu.SetActive(true);
	}

	public void clickBattleMenuToSetup()
	{
		panel_battleMenu.SetActive(false);
		panel_setup.SetActive(true);
		SetupUIControl.enter_type = 2;
	}
}
