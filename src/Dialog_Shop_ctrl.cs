/*
 * Confirmation dialog for shop purchases. Panel_Shop_ctrl hides itself and calls
 * contrl_show_on_Enter with a mode flag and an item number. That call stores both in fields and
 * shows only the matching label. The confirm handler later reads those fields to either deduct a
 * gun price or credit coins, then saves the balance under a key built from the stored login name.
 * Except for the branch that does nothing, each button handler ends by hiding this dialog,
 * reactivating Panel_shop and calling its ctrl_show_on_Enter so the shop list is redrawn.
 * contrl_show_on_Enter must run before any button handler, because the handlers read is_jifei and
 * enter_type.
 */
using UnityEngine;

public class Dialog_Shop_ctrl : MonoBehaviour {

    public GameObject Panel_shop;

    public GameObject lab_parent_no_jijei;
    public GameObject lab_parent_yes_jijei;

    public GameObject[] lab_contents_no_jijei;
    public GameObject[] lab_contents_yes_jijei;

    /// <summary>
    /// Gun prices indexed by item number 1..10, with index 0 not addressed by the item buttons.
    /// Panel_Shop_ctrl reads this table for its affordability check and auto_update_lab reads it
    /// for price labels; for example, item 4 costs 4500.
    /// </summary>
    public static int[] price_each_gun = {0 ,0, 2000, 4200, 4500, 8000, 3300, 3500, 2900, 3800, 7000};
    /// <summary>
    /// Amounts credited by handle_sure__KO_coin__noBuy, indexed by item number; for example, item 2
    /// adds 5000 and items 4 to 10 add 150 each.
    /// </summary>
    public static int[] money_add_num  = {0 ,1000, 5000, 10000, 150, 150, 150, 150, 150, 150, 150};

    /// <summary>
    /// Mode captured on open: true selects the coin label group and the coin confirm path, false
    /// selects the gun group and the gun purchase path.
    /// </summary>
    private bool is_jifei;
    /// <summary>
    /// Item number parsed from the clicked shop button's name; it indexes the price table, the
    /// money table and both label arrays.
    /// </summary>
    private int  enter_type;

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    public void contrl_show_on_Enter (bool _is_jifei, int _enter_type)
    {
        // Activates this object and all of its children, so the label groups below start active
        // and the loops then switch off the ones not wanted.
        gameObject.SetActiveRecursively (true);
        is_jifei = _is_jifei;
        enter_type = _enter_type;
        if (_is_jifei)
        {
            lab_parent_yes_jijei.SetActive (true);
            lab_parent_no_jijei.SetActive (false);
        
        }else {
            lab_parent_yes_jijei.SetActive (false);
            lab_parent_no_jijei.SetActive (true);
        }

        if (_is_jifei) {
            // Starts at 1, so element 0 is never changed. A null entry ends the loop, which leaves
            // every later entry as it was. Example: with enter_type 3, element 3 is shown and
            // elements 1, 2, 4 and so on are hidden.
            for (int i = 1; i < lab_contents_yes_jijei.Length; i++)
            {
                if (lab_contents_yes_jijei[i] == null){break;}

                if (i == _enter_type)
                {
                    lab_contents_yes_jijei[i].SetActive (true);
                }else {
                    lab_contents_yes_jijei[i].SetActive (false);
                }
            }
        }

        if (!_is_jifei) {
            for (int i = 1; i < lab_contents_no_jijei.Length; i++)
            {
                if (lab_contents_no_jijei[i] == null){break;}

                if (i == _enter_type)
                {
                    lab_contents_no_jijei[i].SetActive (true);
                }else {
                    lab_contents_no_jijei[i].SetActive (false);
                }
            }        
        }
    }

    /// <summary>
    /// Dispatches on the mode stored by contrl_show_on_Enter.
    /// </summary>
    private void btn_sure__total(){

        if (is_jifei){
            btn_sure__KO_coin ();
        }else{
            btn_sure__gun ();
        }        
    }

    private void btn_return__total(){
        btn_return ();
    }

    private void btn_sure__gun(){
        // No balance check happens here; the dialog is opened in gun mode only after
        // Panel_Shop_ctrl has compared your_money with this same price.
        totalALL_net.your_money -= price_each_gun[enter_type];
        // Key is login name + "_your_money", the same key totalALL_net.data_handle reads back.
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_your_money", totalALL_net.your_money);

        PlayerPrefs.Save();
        totalALL_net.instance.handle_buy_Gun_suc (enter_type);

        hide_itself ();
        // Panel_shop is activated before ctrl_show_on_Enter runs, so its redraw reflects the gun
        // just marked bought.
        Panel_shop.SetActive (true);
        Panel_shop.GetComponent <Panel_Shop_ctrl> ().ctrl_show_on_Enter ();
    }

    private void btn_sure__KO_coin(){

        // When isNoIAPVersion is true, the yes-buy handler runs. It does nothing, so the dialog
        // stays open. Otherwise the coins are credited immediately.
        if (IAPTools.isNoIAPVersion)
        {
            handle_sure__KO_coin__yesBuy (enter_type); 
        }else {
            handle_sure__KO_coin__noBuy (enter_type);
        }                       
    }

    private void handle_sure__KO_coin__noBuy (int _enter_type)
    {
        totalALL_net.your_money += money_add_num [enter_type];
        PlayerPrefs.SetInt (PlayerPrefs.GetString("playerLoginName", string.Empty) + "_your_money", totalALL_net.your_money);

        PlayerPrefs.Save();

        hide_itself ();
        Panel_shop.SetActive (true);
        Panel_shop.GetComponent <Panel_Shop_ctrl> ().ctrl_show_on_Enter ();
    }

    private void handle_sure__KO_coin__yesBuy (int _enter_type)
    {
        // nothing to hanle with yes;
    }
    
    private void btn_return(){
        hide_itself ();
        Panel_shop.SetActive (true);
        Panel_shop.GetComponent <Panel_Shop_ctrl> ().ctrl_show_on_Enter ();
    }

    public void hide_itself ()
    {
        gameObject.SetActive (false);
    }

}
