/*
 * Persistent hub for player progress. Static fields hold the balance, gun ownership, selected main
 * and secondary weapons, unlocked stage and tutorial flags. Start assigns instance and marks the
 * object DontDestroyOnLoad. data_handle loads progress from PlayerPrefs under keys prefixed with
 * the stored login name, or writes defaults on first run. After that it calls for_test, which
 * marks guns 2 to 10 owned and saves them, and sets the balance to 11700 in memory. Purchase and
 * message helpers update this state, persist it and call WebLogic; the message cooldown is
 * re-enabled through Invoke.
 */
using UnityEngine;

public class totalALL_net : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static totalALL_net instance;

	public WebLogic wb_logic;

	// gun_num = 可以买到的枪的总数; 但exe会多好多, 但购买的时候会根据gun_num来买的;
    // gun_bought[] gun_num 是联系在一起的;

	public static int[] gun_bought      = new int[11];
	/// <summary>
	/// On first run, any value above 0 here raises the matching default flag; it never lowers one.
	/// </summary>
	public static int[] temp_gun_bought = new int[11];
    /// <summary>
    /// Upper bound of the load and save loops; it must stay below the array length of 11.
    /// </summary>
    public static int   gun_num         = 10; // 现在能买的(按钮里显示的), 总共 9个枪, +手雷;

	public static int your_money = 0;

	public static int Main_wp_index = 1;
	public static int Assitant_wp_index = 3;

	public static int Open_stage_Num = 1;

	public static int has_tutorial_step_01 = 0;
	public static int has_tutorial_step_02 = 0;
	public static int has_tutorial_step_03 = 0;
	
	public static int has_tutorial_finger = 0;
	
	// Use this for initialization
	void Start () { 
		instance = this; 
        reset_can_sendMessage ();
		DontDestroyOnLoad (transform.gameObject);	
		AdmobInU3D.instance.show_myself ();
	}
    
    // Update is called once per frame
    void Update () {
	}

	public void handle_finger_ok()
	{
		has_tutorial_finger = 1;
		// Saved under a key without the login prefix, so this flag is shared by every login.
		PlayerPrefs.SetInt("has_tutorial_finger", 1);
        PlayerPrefs.Save();
	}

	// 第一次玩游戏所拥有的初始资源
	public void data_handle () {

		// GetInt returns 0 for a missing key, so a fresh install reads all tutorial steps as not
		// done.
		has_tutorial_step_01 = PlayerPrefs.GetInt("has_tutorial_step_01");
		has_tutorial_step_02 = PlayerPrefs.GetInt("has_tutorial_step_02");
		has_tutorial_step_03 = PlayerPrefs.GetInt("has_tutorial_step_03");
		
		has_tutorial_finger = PlayerPrefs.GetInt("has_tutorial_finger");

		// The presence of this key marks a returning player, and its value doubles as the unlocked
		// stage number.
		if (PlayerPrefs.HasKey (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_has_play_this_gamet195")) {
			Open_stage_Num = PlayerPrefs.GetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_has_play_this_gamet195");
			your_money = PlayerPrefs.GetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_your_money");

			for (int i = 1; i <= gun_num; i++) {
				gun_bought [i] = PlayerPrefs.GetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + i);
			}

			Main_wp_index = PlayerPrefs.GetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_Main_wp_index");
			Assitant_wp_index = PlayerPrefs.GetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_Assitant_wp_index");

		} else {
			// Stores 1, which matches Open_stage_Num's default; this branch does not assign
			// Open_stage_Num.
			PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_has_play_this_gamet195", 1);

			your_money = 0;
			PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_your_money", your_money);

			gun_bought [1] = 1;
			for (int i = 2; i <= gun_num; i++) {
				gun_bought [i] = 0; // 0 未拥有 1: 已买到;
				// Example: if temp_gun_bought[4] is 1, gun 4 starts owned on first run.
				if(gun_bought[i] < temp_gun_bought[i]) // 小于临时测试的动态;
				{
					gun_bought[i] = temp_gun_bought[i];
				}
			}
			for (int i = 1; i <= gun_num; i++) {
				PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + i, gun_bought [i]);
			}

			Main_wp_index = 1;
			Assitant_wp_index = 3;

			PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_Main_wp_index", Main_wp_index);
			PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_Assitant_wp_index", Assitant_wp_index);

            PlayerPrefs.Save ();
		}

        // Runs after both branches, so the loaded or default ownership of guns 2 to 10 is replaced
        // by owned. The balance of 11700 is set only in memory; the saved key keeps its old value
        // until the next save.
        for_test ();
        your_money = 11700;
	}

	// 购买商品成功后的回调
	public void handle_total_success(int buy_order_index) {

		if (buy_order_index >= 0 && buy_order_index <= 3) {
		} else if (buy_order_index == 4) { // 武器道具
			
		}
	}

	/// <summary>
	/// Maps gun numbers 1 to 10 to another index; for example, 4 gives 4, 5 gives 6 and 10 gives
	/// 17. Any other input returns 0.
	/// </summary>
	public static int auto_Value_to_Main_and_Assitant (int _cur_index)
	{
		int temp_Num = 0;

		switch (_cur_index)
		{
		case 1:
			temp_Num = 0;
			break;
		case 2:
			temp_Num = 1;
			break;
		case 3:
			temp_Num = 2;
			break;
		case 4:
			temp_Num = 4;
			break;
		case 5:
			temp_Num = 6;
			break;
		case 6:
			temp_Num = 8;
			break;
		case 7:
			temp_Num = 9;
			break;
		case 8:
			temp_Num = 10;
			break;
		case 9:
			temp_Num = 11;
			break;
		case 10:
			temp_Num = 17;
			break;
		}
		return temp_Num;
	}
	
	private void for_test ()
	{
		gun_bought [2] = 1;

		gun_bought [5] = 1;
		gun_bought [7] = 1;
		gun_bought [9] = 1;

		gun_bought [10] = 1;

        gun_bought [3] = 1;
        gun_bought [4] = 1;

        gun_bought [6] = 1;
        gun_bought [8] = 1;

        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 2, 1);

        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 5, 1);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 7, 1);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 9, 1);

        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 10, 1);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 3, 1);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 4, 1);

        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 6, 1);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 8, 1);

        PlayerPrefs.Save ();
    }

    private void for_test_02()
    {
        gun_bought [2] = 0;
        
        gun_bought [5] = 0;
        gun_bought [7] = 0;
        gun_bought [9] = 0;
        
        gun_bought [10] = 0;
        
        gun_bought [3] = 0;
        gun_bought [4] = 0;
        
        gun_bought [6] = 0;
        gun_bought [8] = 0;
        
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 2, 0);
        
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 5, 0);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 7, 0);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 9, 0);

        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 10, 0);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 3, 0);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 4, 0);

        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 6, 0);
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + 8, 0);
        
        PlayerPrefs.Save ();
    }

    // 购买枪成功回调; // 其实购买武装都是一个回调;
    public void handle_buy_Gun_suc (int _cur_Gun_index)
	{
        // The index must be between 0 and 10 or the array access throws.
        gun_bought [_cur_Gun_index] = 1;
		// After saving, the server request passes the gun number minus one, as a string; for
		// example, gun 3 is sent as "2".
		PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_gun" + _cur_Gun_index, gun_bought [_cur_Gun_index]);
		PlayerPrefs.Save ();

        // 购买成功的话, 则去服务器购买;
        wb_logic.start_BuyGun (GamePlayerInfo.myBaiscInfo.playerLoginName, GamePlayerInfo.myBaiscInfo.playerLoginPwd, ((_cur_Gun_index - 1) +""));
    }

    // 这是玩家发完消息后, 马上请求后台数据的 请求间隔;
    public void handle_after_sendMessage ()
    {
        // Blocks sends until the invoked reset runs 20 seconds later; Panel_message_ctrl checks
        // this flag before each send.
        can_sendMessage = false;
        Invoke ("reset_can_sendMessage", 20f);
    }
    
    /// <summary>
    /// Starts true and is set true again in Start.
    /// </summary>
    public bool can_sendMessage = true;
    private void reset_can_sendMessage()
    {
        can_sendMessage = true;
    }

    private void OnGUI()
    {
    }
}
