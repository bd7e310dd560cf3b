/*
 * Weapon picker for the main or secondary slot. contrl_show_on_Enter activates the frame, replays
 * a scale-in tween, copies totalALL_net.gun_bought into has_buy_wp and takes the current weapon
 * from the chosen slot. It then sets the title and refreshes colliders, blinking, masks, lock
 * signs and in-use signs. Those refresh steps read has_buy_wp and current_wp_index, so the two
 * copy steps must come first. Choosing a weapon stores its number in the slot recorded by
 * topic_type, saves it, asks the battle panel to refresh and closes the frame. All of this state
 * is static and survives between openings.
 */
using UnityEngine;

public class choose_Wep_frame : MonoBehaviour {

    // 上边写的是按钮, input多选一按钮;
    // 下边是当前显示的label, 表明是主还是副;
	public GameObject[] all_Pages;

	public GameObject[] all_weps_mask;
	public GameObject[] all_locked_sign;
	public GameObject[] all_useing_sign;
	public BoxCollider[] all_weps_boxCollider;
	public auto_color[] all_weps_autoColor;

    public UILabel topic_label;

    /// <summary>
    /// Written by decide_topic_label and read by choose_me to decide which slot receives the pick.
    /// </summary>
    public static int topic_type    = 1;   // 1: 主武器; 2: 副武器;

    /// <summary>
    /// Ownership flags copied from totalALL_net.gun_bought for weapons 1 to 10; index 0 is unused.
    /// </summary>
    public static int[] has_buy_wp  = new int[11];

    /// <summary>
    /// Weapon number currently held by the open slot; it drives the blinking and in-use markers.
    /// </summary>
    public static int current_wp_index = 1; // 当前所选择的武器;

    /// <summary>
    /// The loops run from 1 to this value inclusive, so each per-weapon array needs at least 11
    /// elements.
    /// </summary>
    public static int total_wp_num   = 10;
    public static int page_total_num = 2;
    public static int current_page   = 1;

    public GameObject total_itween_obj;
    /// <summary>
    /// Only Y differs between the two scales, so the frame grows vertically from 0.1 to about 1.45.
    /// </summary>
    Vector3 begin_localScale = new Vector3 (1.143349f, 0.1f, 1.143349f);
    Vector3 end_localScale   = new Vector3 (1.143349f, 1.452777f, 1.143349f);

    public float do_iTween_time = 0.5f;

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    public void contrl_show_on_Enter(int _topic_type)
    {
        gameObject.SetActive (true);
        do_iTween_for_enter_Show ();

        decide_has_buy_wp ();
        decide_current_wp_index (_topic_type);

        decide_topic_label (_topic_type);
        
        decide_BoxCollider ();
        decide_AutoColor ();   
        decide_Mask ();               
        decide_locked_sign ();
        decide_useing_sign ();
    }

    private void btn_into__main_wp()
    {
        contrl_show_on_Enter (1);
    }

    private void btn_into__assitant_wp()
    {
        contrl_show_on_Enter (2);
    }

    private void choose_me(GameObject obj)
    {
        string full_name = obj.name;
        // Uses the last two characters of the name; for example, "wep_07" gives 7. A non-numeric
        // ending throws.
        int wep_Num      = int.Parse (full_name.Substring(full_name.Length - 2));

        // topic_type holds the slot type from the most recent opening.
        if (topic_type == 1){
            totalALL_net.Main_wp_index = wep_Num;
            PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_Main_wp_index", totalALL_net.Main_wp_index);
            PlayerPrefs.Save ();
        }else{
            totalALL_net.Assitant_wp_index = wep_Num;
            PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_Assitant_wp_index", totalALL_net.Assitant_wp_index);
            PlayerPrefs.Save ();
        }

        // Lets the battle panel redraw with the new selection after it has been saved.
        BattleUIControl.instance.panel_battleBtn_02_ctrl.decide_all_wep_show ();

        hide_Choose_wep_frame ();
    }

    public void hide_Choose_wep_frame()
    {
        gameObject.SetActive (false);
    }

    private void btn_close()
    {
        hide_Choose_wep_frame ();
    }

    private void reset_about_page()
    {
        // Returns to the first page and shows it.
        current_page = 1;
        decide_page (current_page);
    }

    private void decide_page(int _curPage)
    {
        // Indexes all_Pages from 1 to page_total_num; element 0 is left untouched.
        for (int i = 1; i <= page_total_num; i++)
        {
            if (i == _curPage)
            {
                all_Pages[i].SetActive (true);
            }else {
                all_Pages[i].SetActive (false);
            }
        }
    }

    private void btn_next_page()
    {
        current_page += 1;
        // Wraps around: with 2 pages the sequence is 1, 2, 1.
        if (current_page > page_total_num) {
            current_page = 1;
        }

        decide_page (current_page);
    }

	// 还要决定Topic是哪一个;
    private void decide_topic_label(int _topic_type)
    {
        topic_type = _topic_type;

        if (_topic_type == 1)
        {
            topic_label.text = "主武器选择";
        }else {
            topic_label.text = "副武器选择";
        }
    }
   
    // 诸位注意这一块的问题, C#里边数组的索引从 [0] 开始;
    private void decide_BoxCollider()
    {
        // Only owned weapons keep a collider, so locked ones cannot be clicked.
        for (int i = 1; i <= total_wp_num; i++)
        {
            if (has_buy_wp [i] == 1)
            {
                all_weps_boxCollider[i].enabled = true;
            }else
            {
                all_weps_boxCollider[i].enabled = false;
            }
        }
    }

    // 不必关心有没有买, 只要等于当前编号的武器, 闪烁就为true;
    private void decide_AutoColor()
    {
        // Blinks by index alone, so the current weapon blinks even if it is not owned.
        for (int i = 1; i <= total_wp_num; i++)
        {
            if (i == current_wp_index)
            {
                all_weps_autoColor[i].enabled = true;
            }else
            {
                all_weps_autoColor[i].enabled = false;
            }
        }
    }

    // 如果此武器装备了, 则在右下角那一个标记;
    private void decide_useing_sign()
    {
        for (int i = 1; i <= total_wp_num; i++)
        {
            if (i == current_wp_index)
            {
                all_useing_sign[i].SetActive (true);
            }else
            {
                all_useing_sign[i].SetActive (false);
            }
        }
    }

    private void decide_Mask()
    {
        for (int i = 1; i <= total_wp_num; i++)
        {
            if (has_buy_wp[i] == 1)
            {
                all_weps_mask[i].SetActive (false);
            }else
            {
                all_weps_mask[i].SetActive (true);
            }
        }
    }

    private void decide_locked_sign()
    {
        for (int i = 1; i <= total_wp_num; i++)
        {
            if (has_buy_wp[i] == 1)
            {
                all_locked_sign[i].SetActive (false);
            }else
            {
                all_locked_sign[i].SetActive (true);
            }
        }
    }

    public void decide_has_buy_wp ()
    {
        for (int i = 1; i <= total_wp_num; i++)
        {
            has_buy_wp [i] = totalALL_net.gun_bought [i];
        }
    }

    public void decide_current_wp_index (int _topic_type)
    {
        if (_topic_type == 1)
        {
            current_wp_index = totalALL_net.Main_wp_index;
        }else {
            current_wp_index = totalALL_net.Assitant_wp_index;
        }
    }

    private void do_iTween_for_enter_Show ()
    {
        // Resetting the scale first makes each opening replay the grow animation instead of
        // starting from the last scale.
        total_itween_obj.transform.localScale = begin_localScale;

        start_iTween ();
    }

    public void start_iTween ()
    {
        // iTween.ScaleTo animates from the current scale to end_localScale over do_iTween_time
        // seconds.
        iTween.ScaleTo (total_itween_obj, end_localScale, do_iTween_time);
    }
}
