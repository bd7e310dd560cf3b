/*
 * Team selection panel refreshed every frame according to current_type. Type 1 shows both teams
 * while the local player's Photon custom property TeamID is 0 and hides both once it is non-zero.
 * Type 11 shows only police and type 22 shows only bandit. Any other value leaves the objects
 * untouched. Showing a side activates its texture and button and hides its dark mask; hiding a
 * side does the reverse.
 */
using UnityEngine;

public class Panel_ZhenYin : MonoBehaviour {

	public GameObject Texture_police_obj;
	public GameObject Texture_bandit_obj;

    public GameObject btn_choose_police_obj;
    public GameObject btn_choose_bandit_obj;

    public GameObject mask_dark_police_obj;
    public GameObject mask_dark_bandit_obj;

    /// <summary>
    /// Only 1, 11 and 22 change the display; other values freeze the panel in its last state.
    /// </summary>
    public int current_type = 1;

    // Use this for initialization
    void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
        auto_check_show (current_type);
    }

    private void auto_check_show (int _current_type)
    {
        if (current_type == 1)
        {
            // The unboxing cast works only if TeamID is present and stored as a byte; 0 is the
            // value treated as no team chosen yet.
            byte my_chosen_team = (byte) PhotonNetwork.player.customProperties ["TeamID"];
            
            // 如果我未选择时, 等待阶段;
            if (my_chosen_team == 0)
            {
                // 都置为显示;
                handle_show_both ();
            }else {
                // Any non-zero team hides both sides, including the one the player chose.
                handle_hide_both ();
            }
        }else if (current_type == 11) {
            handle_show_only_police ();
        }else if (current_type == 22) {
            handle_show_only_bandit ();
        }        
    }

    private void handle_show_both ()
    {
        show_police ();
        show_bandit ();
    }

    private void handle_hide_both ()
    {
        hide_police ();
        hide_bandit ();
    }

    private void handle_show_only_police ()
    {
        show_police ();
        hide_bandit ();
    }

    private void handle_show_only_bandit ()
    {
        hide_police ();
        show_bandit ();
    }

    private void show_police ()
    {
        Texture_police_obj.SetActive (true);
        btn_choose_police_obj.SetActive (true);
        mask_dark_police_obj.SetActive (false);
    }

    private void show_bandit ()
    {
        Texture_bandit_obj.SetActive (true);
        btn_choose_bandit_obj.SetActive (true);
        mask_dark_bandit_obj.SetActive (false);
    }

    private void hide_police ()
    {
        Texture_police_obj.SetActive (false);
        btn_choose_police_obj.SetActive (false);
        mask_dark_police_obj.SetActive (true);
    }

    private void hide_bandit ()
    {
        Texture_bandit_obj.SetActive (false);
        btn_choose_bandit_obj.SetActive (false);
        mask_dark_bandit_obj.SetActive (true);
    }

    void OnGUI () {
    }
}
