using UnityEngine;

public class Panel_SelectRole_ctrl : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    // 选择主武器界面;
    private void btn_into__main_wp_New()
    {
        // Entering either weapon picker marks the finger tutorial as done. That flag is stored
        // under a global key, not a per-login one.
        BattleUIControl.instance.panel_battleBtn_02_ctrl.btn_into__main_wp ();
        
        totalALL_net.instance.handle_finger_ok ();
    }
    
    private void btn_into__assitant_wp_New()
    {
        BattleUIControl.instance.panel_battleBtn_02_ctrl.btn_into__assitant_wp ();

        // 只要玩家进了选枪的界面, 那么就是明白了新手指引的;
        totalALL_net.instance.handle_finger_ok ();   
    }
}
