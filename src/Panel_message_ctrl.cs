/*
 * Message screen on the login UI. Sending requires a login name; without one, a no-account sign
 * appears for 2 seconds. With a login name, the screen always returns through LoginUIControl. The
 * text is passed to WebLogic.handle_message only when totalALL_net's cooldown allows it, and that
 * call starts a new 20-second cooldown.
 */
using UnityEngine;

public class Panel_message_ctrl : MonoBehaviour {
    
    public LoginUIControl Login_ui_ctrl;
    
    public WebLogic my_WebLogic;

    public UIInput ui_input_words;
    
    public GameObject sign_No_account_obj;
    
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    public void contrl_show_on_Enter()
    {
        hide_noAccount ();
    }
    
    private void btn_back()
    {
        handle_btn_back ();        
    }

    private void handle_btn_back()
    {
        Login_ui_ctrl.handle_back_from_message ();
    }
    
    private void btn_send_mesg()
    {
        if (GamePlayerInfo.myBaiscInfo.playerLoginName == null)
        {
            handle_show_noAccount ();
            return;
        }
        
        handle_btn_send_mesg ();
    }
    
    private void handle_btn_send_mesg()
    {
        // The screen is left before the cooldown check, so a send blocked by the cooldown still
        // closes the screen without sending the input.
        Login_ui_ctrl.handle_back_from_message ();

        if (totalALL_net.instance.can_sendMessage == false) // 请求结束后, 过了二十秒后, 那么currect值为true;
        {
            return;
        }

        // The cooldown starts before the request is made.
        totalALL_net.instance.handle_after_sendMessage ();

        string my_words_str = ui_input_words.value;
        my_WebLogic.handle_message (my_words_str);
    }
    
    public void handle_show_noAccount()
    {
        sign_No_account_obj.SetActive (true);

        // Each press schedules its own hide, so the earliest pending Invoke hides the sign.
        Invoke ("hide_noAccount", 2f);
    }
    
    private void hide_noAccount()
    {
        sign_No_account_obj.SetActive (false);
    }
}
