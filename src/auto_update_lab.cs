/*
 * Every frame, rewrites a UILabel from a value chosen by type. Types 101 to 110 show
 * price_each_gun[type - 100], 201 the balance, 301 the grenades left, and 401 and 402 the police
 * and bandit counts from LobbyUIControl. Any other type leaves the text unchanged.
 */
using UnityEngine;

public class auto_update_lab : MonoBehaviour{

	public UILabel ui_lab;

	public int type;

	// Use this for initialization
	void Start () {
		// Replaces any reference set in the inspector with the UILabel on this GameObject.
		ui_lab = gameObject.GetComponent <UILabel> ();
	}
	
	// Update is called once per frame
	void Update () {

		// Example: type 104 reads price_each_gun[4] = 4500 and displays "4500".
		switch (type)
		{
		case 101:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [1];
			break;
		case 102:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [2];
			break;
		case 103:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [3];
			break;
		case 104:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [4];
			break;
		case 105:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [5];
			break;
		case 106:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [6];
			break;
		case 107:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [7];
			break;
		case 108:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [8];
			break;
		case 109:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [9];
			break;
		case 110:
            ui_lab.text = "" + Dialog_Shop_ctrl.price_each_gun [10];
			break;

        case 201:
            ui_lab.text = "" + totalALL_net.your_money;
            break;

        case 301:
            // The instance this case reads must exist while the label is active, or the lookup
            // throws.
            ui_lab.text = "" + Panel_battleBtn_02.instance.handbomb_NumLeft;
            break;

        case 401:
            ui_lab.text = "" + LobbyUIControl.instance.police_Num;
            break;
                        
        case 402:
            ui_lab.text = "" + LobbyUIControl.instance.bandit_Num;
            break;
        }
	}
}
