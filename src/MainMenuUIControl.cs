/*
 * Routes main-menu buttons to other screens. Most navigation handlers hide the main menu panel,
 * show the target panel and, where needed, tell the target's controller to refresh or set a static
 * enter_type marking the entry point. Several also show or hide AdmobInU3D. The rename flow opens
 * over the menu: confirming shows a dialog, closes the panel and sends the trimmed new name with
 * the stored credentials through WebLogic.
 */
using UnityEngine;
using CS2WebServer.DataStruct;

public class MainMenuUIControl : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Runs data_handle before opening the shop, then refreshes the shop items, runs the panel's
    /// entry routine and hides the main menu. clickMenuToShop_old only opens the panel and
    /// refreshes it.
    /// </summary>
    public void clickMenuToShop()
    {
        totalALL_net.instance.data_handle();
        this.Panel_shop.SetActive(true);
        this.shopUIControl.updateShopItem();
        this.Panel_shop.GetComponent<Panel_Shop_ctrl>().ctrl_show_on_Enter();
        this.panel_mainMenu.SetActive(false);
    }

    public void clickMenuToShop_old()
    {
        this.Panel_shop.SetActive(true);
        this.shopUIControl.updateShopItem();
    }

    public void clickMenuToSingleMode()
    {
        this.panel_mainMenu.SetActive(false);
        this.panel_selectMap.SetActive(true);
        this.selectMapUIControl.setSingleMode();
    }

    /// <summary>
    /// Opens lobby selection, runs data_handle and hides AdmobInU3D. clickMenuToMultiMode_old only
    /// swaps the panels.
    /// </summary>
    public void clickMenuToMultiMode()
    {
        this.panel_mainMenu.SetActive(false);
        this.panel_selectLobby.SetActive(true);
        totalALL_net.instance.data_handle();
        AdmobInU3D.instance.hide_myself();
    }

    public void clickMenuToMultiMode_old()
    {
        this.panel_mainMenu.SetActive(false);
        this.panel_selectLobby.SetActive(true);
    }

    /// <summary>
    /// Requests billboard data for the logged-in player's login name.
    /// </summary>
    public void clickMenuToBillboard()
    {
        this.panel_mainMenu.SetActive(false);
        this.panel_billboard.SetActive(true);
        this.webLogic.startGetBillboard(GamePlayerInfo.myBaiscInfo.playerLoginName);
        AdmobInU3D.instance.hide_myself();
    }

    /// <summary>
    /// enter_type 1 records that setup was opened from the main menu.
    /// </summary>
    public void clickMenuToSetup()
    {
        this.panel_mainMenu.SetActive(false);
        this.panel_setup.SetActive(true);
        SetupUIControl.enter_type = 1;
        AdmobInU3D.instance.hide_myself();
    }

    public void clickMenuToHelp()
    {
        this.helpUIControl.showHelp();
        this.panel_mainMenu.SetActive(false);
        // Help uses enter_type 2 here, whereas the login screen's help button sets 1.
        HelpUIControl.enter_type = 2;
        AdmobInU3D.instance.show_myself();
    }

    public void show_Mainmenu()
    {
        this.panel_mainMenu.SetActive(true);
    }

    public void clickMenuToBackLogin()
    {
        this.panel_mainMenu.SetActive(false);
        this.panel_login.SetActive(true);
        AdmobInU3D.instance.show_myself();
    }

    public void clickMenuToModifyName()
    {
        this.panel_modifyName.SetActive(true);
    }

    /// <summary>
    /// The dialog is shown before the request, and the panel closes whatever the input. The name is
    /// trimmed but not checked against forbidden words.
    /// </summary>
    public void clickConfirmModifyName()
    {
        this.dialogControl.showDialogModifyNameing();
        this.panel_modifyName.SetActive(false);
        this.webLogic.startModifyName(GamePlayerInfo.myBaiscInfo.playerLoginName, GamePlayerInfo.myBaiscInfo.playerLoginPwd, this.input_modifyName.value.Trim());
    }

    public void clickCancleModifyName()
    {
        this.panel_modifyName.SetActive(false);
    }

    /// <summary>
    /// LoginUIControl passes false for quick-registered accounts, hiding the rename button.
    /// </summary>
    public void setModifyNameBtnVisible(bool isVisible)
    {
        this.btn_modifyName.SetActive(isVisible);
    }

    public GameObject panel_mainMenu;

    public GameObject panel_login;

    public GameObject panel_modifyName;

    public GameObject Panel_shop;

    public GameObject panel_lobby;

    public GameObject panel_billboard;

    public GameObject panel_setup;

    public GameObject panel_selectLobby;

    public GameObject panel_selectMap;

    public GameObject btn_modifyName;

    public UIInput input_modifyName;

    public HelpUIControl helpUIControl;

    public DialogControl dialogControl;

    public SelectMapUIControl selectMapUIControl;

    public ShopUIControl shopUIControl;

    public WebLogic webLogic;
}
