/*
 * Gun shop list. ctrl_show_on_Enter matches each slot's bought sign, price markers and collider to
 * totalALL_net.gun_bought. Both button handlers take the item number from the last two characters
 * of the clicked object's name. Gun buttons open the confirmation dialog only if the balance
 * covers Dialog_Shop_ctrl.price_each_gun; otherwise they show a warning sign. Coin buttons open
 * the dialog without a check. Update hides the warning once more than 3 seconds have passed since
 * it was shown.
 */
using UnityEngine;

public class Panel_Shop_ctrl : MonoBehaviour {

	public Dialog_Shop_ctrl dialog_shop_ctrl;

    public GameObject[] label_price;
    public GameObject[] sign_YXB_money;
    public GameObject[] sign_KOB_money;
    public GameObject[] sign_hasBought;
    public BoxCollider[] boxCol_s;

    public GameObject sign_not_enough;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
        auto_check_notEnough ();
	}

    public void ctrl_show_on_Enter(){
        // Runs from 1 to gun_num inclusive, so every per-slot array needs at least gun_num + 1
        // elements; index 0 is not used.
        for (int i = 1; i <= totalALL_net.gun_num; i++)
        {
            if (totalALL_net.gun_bought [i] == 1)
            {
                sign_hasBought[i].SetActive (true);
                label_price[i].SetActive (false);
                sign_YXB_money[i].SetActive (false);
                sign_KOB_money[i].SetActive (false);
                // Disabling the collider stops clicks on an item that is already owned.
                boxCol_s[i].enabled = false;
            }else {
                sign_hasBought[i].SetActive (false);
                label_price[i].SetActive (true);
                sign_YXB_money[i].SetActive (true);
                sign_KOB_money[i].SetActive (true);
                boxCol_s[i].enabled = true;
            }
        }

        hide_sign_not_enough ();
    }

    public void btn_shop_gun_01(){

    }

    public void btn_shop_gun_Total(GameObject obj){
        string full_name = obj.name;
        // The name must end in two digits; for example, "gun_04" gives 4. Any other ending makes
        // int.Parse throw.
        int   gun_Num = int.Parse (full_name.Substring(full_name.Length - 2));

        if (totalALL_net.your_money < Dialog_Shop_ctrl.price_each_gun [gun_Num])
        {
            show__sign_not_enough ();
        }else {
            hide_itself();        
            dialog_shop_ctrl.contrl_show_on_Enter (false, gun_Num);
        }
    }

    public void btn_shop_Coin_KO_Total(GameObject obj){

        string full_name = obj.name;
        int   gun_Num = int.Parse (full_name.Substring(full_name.Length - 2));
        
        hide_itself();
        dialog_shop_ctrl.contrl_show_on_Enter (true, gun_Num);
    }

    private void hide_itself ()
    {
        gameObject.SetActive (false);
    }

    /// <summary>
    /// Time the warning was last shown. While it is 0, Update hides the sign on every frame after
    /// the first 3 seconds of play.
    /// </summary>
    float temp_time_01 = 0;
    public void show__sign_not_enough ()
    {
        sign_not_enough.SetActive (true);
        temp_time_01 = Time.time;
    }

    private void auto_check_notEnough(){
        // Example: shown at Time.time 10.0, it is hidden on the first frame where Time.time
        // exceeds 13.0.
        if (Time.time - temp_time_01 > 3f){
            hide_sign_not_enough ();
        }
    }

    private void hide_sign_not_enough(){
        sign_not_enough.SetActive (false);
    }

}
