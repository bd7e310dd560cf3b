/*
 * Drives one modal dialog. Each show method writes the message into lab_content, often records in
 * the static dialogST what the dialog is about, and activates panel_Dialog. The confirm and back
 * handlers then switch on dialogST to pick a follow-up action, such as retrying a download through
 * webLogic, confirming a shop purchase, opening a download page or quitting. All four handlers
 * reset dialogST to DIALOG_ST_NONE and hide the panel. Dialogs opened during registration or a
 * password change are tracked through LoginUIControl.enter_dialog_type, and closing them returns
 * the player to the login panel.
 */
using System;
using CS2WebServer.DataStruct;
using UnityEngine;

/// <summary>
/// The byte codes fall into groups: 1 to 19 for load and request failures, 60 to 66 for successful
/// requests, 80 for recharge, 90 to 94 for prompts and progress notices, and 110 for an outdated
/// client. Only the codes named in the click handlers' switches lead to an action.
/// </summary>
public class DialogControl : MonoBehaviour {
   public const byte DIALOG_ST_NONE = 0;

   public const byte DIALOG_ST_ERR_BASEIP = 1;

   public const byte DIALOG_ST_ERR_SCONFIG = 2;

   public const byte DIALOG_ST_ERR_NOTICE = 3;

   public const byte DIALOG_ST_ERR_MONSTER = 4;

   public const byte DIALOG_ST_ERR_ITEM = 5;

   public const byte DIALOG_ST_ERR_VIP = 6;

   public const byte DIALOG_ST_ERR_WEAPON = 7;

   public const byte DIALOG_ST_ERR_AIGLOBEDATA = 8;

   public const byte DIALOG_ST_ERR_AIDATA = 9;

   public const byte DIALOG_ST_ERR_LOGIN = 10;

   public const byte DIALOG_ST_ERR_REG = 11;

   public const byte DIALOG_ST_ERR_QUICK_REG = 12;

   public const byte DIALOG_ST_ERR_MODIFY_NAME = 13;

   public const byte DIALOG_ST_ERR_MODIFY_PWD = 14;

   public const byte DIALOG_ST_ERR_GET_OTHER_INFO = 15;

   public const byte DIALOG_ST_ERR_GET_SELF_ITEM_INFO = 16;

   public const byte DIALOG_ST_ERR_BUY_ITEM_YXB = 17;

   public const byte DIALOG_ST_ERR_BUY_ITEM_KOB = 18;

   public const byte DIALOG_ST_ERR_KOB_EXCHANGE_YXB = 19;

   public const byte DIALOG_ST_OK_REG = 60;

   public const byte DIALOG_ST_OK_QUICKREG = 61;

   public const byte DIALOG_ST_OK_MODIFY_NAME = 62;

   public const byte DIALOG_ST_OK_MODIFY_PWD = 63;

   public const byte DIALOG_ST_OK_BUY_ITEM_YXB = 64;

   public const byte DIALOG_ST_OK_BUY_ITEM_KOB = 65;

   public const byte DIALOG_ST_OK_KOB_EXCHANGE_YXB = 66;

   public const byte DIALOG_ST_SHOP_RECHARGE = 80;

   public const byte DIALOG_ST_EXIT = 90;

   public const byte DIALOG_ST_ABOUT = 91;

   public const byte DIALOG_ST_QUICK_REG = 92;

   public const byte DIALOG_ST_MODIFY_NAME = 93;

   public const byte DIALOG_ST_SHOP_BUY = 94;

   public const byte DIALOG_VERSION_OLD = 110;

   public static bool isDialogShowNow;
   public GameObject panel_Dialog;
   public GameObject dialogBG;
   public UISprite barBG;
   public UILabel lab_content;
   public GameObject btn_sure;
   public GameObject btn_back;
   /// <summary>
   /// This field is static, so every DialogControl shares one state. A show method that does not
   /// assign it leaves the last stored code in place, and that code decides what confirm does.
   /// </summary>
   public static byte dialogST = DIALOG_ST_NONE;
   public ShopUIControl shopUIControl;
   public WebLogic webLogic;
   public LoginUIControl login_uiCtrl; //这个用于"取消"或者"叉叉"选项时候用到 -> 返回到先前的登录主界面

	// Use this for initialization
    private void Start() {
       // The dialog starts hidden, and each show method activates it again.
       panel_Dialog.SetActive(false);
    }
	
	// Update is called once per frame
    private void Update() {
	  
   }
   
   /// <summary>
   /// Neither load-error dialog sets dialogST, so confirming it retries only if
   /// DIALOG_ST_ERR_BASEIP or one of the config error codes was stored beforehand.
   /// </summary>
   public void showReadBaseIPErrDialog() {
      lab_content.text = "加载数据失败";
      panel_Dialog.SetActive(true);
   }
   
   public void showReadServerConfigErrDialog() {
      lab_content.text = "加载数据失败";
      panel_Dialog.SetActive(true);
   }
   
   public void showLoginErrDialog() {
      panel_Dialog.SetActive(true);
      lab_content.text = "登录失败，请检查用户名和密码。";
   }
   
   /// <summary>
   /// The text is the same as in showDialogQuickRegResult, but dialogST is left unchanged here, so
   /// the confirm action follows whatever code was stored before.
   /// </summary>
   public void showQuickRegOKDialog(string playerLoginName, string playerLoginPwd, string playerName) {
      lab_content.text = "登录名: "+playerLoginName +"\r\n密码: "+playerLoginPwd +"\r\n昵称: "+ playerName +"\r\n";
      panel_Dialog.SetActive(true);
   }
   
   public void showQuickRegErrDialog() {
      lab_content.text = "注册失败，请重新尝试";
      panel_Dialog.SetActive(true);
   }
   
   public void showModifyNameOKDialog(string playerName) {
      showDialogModifyResult(true);
   }
   
   public void showModifyPwdOKDialog() {
      panel_Dialog.SetActive(true);
   }
   
   public void showKOBExchangeYXBResult(bool isSuccess) {
      if (isSuccess)
         lab_content.text = "兑换成功";
      else {
         lab_content.text = "兑换失败，请重新尝试";
      }
      panel_Dialog.SetActive(true);
   }
   
   public void showDialogExit() {
      // DIALOG_ST_EXIT makes confirm call Application.Quit. Back only closes the dialog, because
      // clickDialogBack has no case for this code.
      dialogST = DIALOG_ST_EXIT;
      lab_content.text = "是否退出游戏?";
      panel_Dialog.SetActive(true);
   }
   
   public void showDialogReging() {
      // Progress notices reuse the code of their operation. Neither the confirm switch nor the
      // back switch has a case for DIALOG_ST_QUICK_REG or DIALOG_ST_MODIFY_NAME, so closing these
      // dialogs only hides the panel.
      dialogST = DIALOG_ST_QUICK_REG;
      lab_content.text = "注册中，请等待...";
      panel_Dialog.SetActive(true);
   }
   
   public void showDialogModifyNameing() {
      dialogST = DIALOG_ST_MODIFY_NAME;
      lab_content.text = "昵称修改中，请等待...";
      panel_Dialog.SetActive(true);
   }
   
   public void showDialogModifyResult(bool isSuccess) {
      dialogST = DIALOG_ST_MODIFY_NAME;
      if (isSuccess)
         lab_content.text = "昵称修改成功，点击返回继续";
      else {
         lab_content.text = "昵称修改失败，点击返回继续";
      }
      panel_Dialog.SetActive(true);
   }
   
   public void showDialogQuickRegResult(string playerLoginName, string playerLoginPwd, string playerName) {
      dialogST = DIALOG_ST_QUICK_REG;
      lab_content.text = "登录名: "+playerLoginName +"\r\n密码: "+playerLoginPwd +"\r\n昵称: "+ playerName +"\r\n";
      panel_Dialog.SetActive(true);
   }
   
   public void showDialogAbout() {
      dialogST = DIALOG_ST_ABOUT;
      lab_content.text = string.Empty;
      panel_Dialog.SetActive(true);
   }
   
   public void showShopBuyItem(int itemID, int price, string priceName, string expTime) {
      dialogST = DIALOG_ST_SHOP_BUY;
      // DIALOG_ST_SHOP_BUY makes confirm call shopUIControl.clickBuyConfirm, so the purchase runs
      // only after the player accepts. The item name is looked up by itemID in
      // Pool_ItemData.itemDataDict, and the price is printed as the number, a space and priceName.
      lab_content.text = "确认购买道具：\r\n"+ Pool_ItemData.itemDataDict[itemID].itemName +"\r\n价格：\r\n"+ price +" "+ priceName +"\r\n使用期限：\r\n"+ expTime;
      panel_Dialog.SetActive(true);
   }
   
   public void showShopBuyKOB(int kob, int price) {
      // Confirming a DIALOG_ST_SHOP_RECHARGE dialog reaches an empty case, so it only closes the
      // dialog.
      dialogST = DIALOG_ST_SHOP_RECHARGE;
      lab_content.text = "确认购买道具：\r\nKO币"+ kob +"个\r\n价格：\r\n"+ price +"元";
      panel_Dialog.SetActive(true);
   }
   
   public void showBuyItemResultDialog(int itemID) {
      lab_content.text = "购买\r\n"+ Pool_ItemData.itemDataDict[itemID].itemName +"\r\n成功";
      panel_Dialog.SetActive(true);
   }
   
   public void showBuyItemResultDialogFailed() {
      lab_content.text = "购买失败";
      panel_Dialog.SetActive(true);
   }
   
   /// <summary>
   /// This method does not store DIALOG_VERSION_OLD, so confirm opens the download page only when
   /// that code was set beforehand.
   /// </summary>
   public void showNewVersionNeedForceUpdate() {
      lab_content.text = "客户端发现新版本，请更新。";
      panel_Dialog.SetActive(true);
   }
   
   /// <summary>
   /// Runs the action for the stored code, then clears dialogST and hides the panel before the
   /// login check, so the next show starts from DIALOG_ST_NONE.
   /// </summary>
   public void clickDialogConfirm() {
      switch (dialogST)
	  {
         case DIALOG_ST_ERR_BASEIP:
            webLogic.resetDownloadBaseIP();
            break;
         case DIALOG_ST_ERR_SCONFIG:
         case DIALOG_ST_ERR_NOTICE:
         case DIALOG_ST_ERR_MONSTER:
         case DIALOG_ST_ERR_ITEM:
         case DIALOG_ST_ERR_VIP:
         case DIALOG_ST_ERR_WEAPON:
         case DIALOG_ST_ERR_AIGLOBEDATA:
         case DIALOG_ST_ERR_AIDATA:
            webLogic.resetReadGameServerConfig();
            break;
         case DIALOG_ST_SHOP_BUY:
            shopUIControl.clickBuyConfirm();
            break;
         case DIALOG_ST_SHOP_RECHARGE:
            break;
         case DIALOG_VERSION_OLD:
            // cdnServersURL is split on '|' and only the first entry is opened. A value without
            // '|' opens the whole string.
            Application.OpenURL(CS2WebServer.DataStruct.ServerConfigData._Instance.cdnServersURL.Split(new char[]{'|'})[0]);
            break;
         case DIALOG_ST_EXIT:
            Application.Quit();
            break;
      }
      dialogST = DIALOG_ST_NONE;
      panel_Dialog.SetActive(false);
	  
	  // enter_dialog_type 1 or 2 marks a dialog opened from registration or a password change. It
	  // is reset to 0 so the next dialog does not return to the login panel again.
	  if(LoginUIControl.enter_dialog_type == 1 || LoginUIControl.enter_dialog_type == 2) {
         LoginUIControl.enter_dialog_type = 0;
         login_uiCtrl.show_panel_login(); //在注册或者改密码时候弹出对话框, 确定后进入到 登录界面
         login_uiCtrl.hide__lab_about();
      }
   }
   
   /// <summary>
   /// Uses the same switch as clickDialogConfirm but skips the return to the login panel, so
   /// enter_dialog_type keeps its value.
   /// </summary>
   public void clickDialogConfirm_old() {
      switch (dialogST)
	  {
         case DIALOG_ST_ERR_BASEIP:
            webLogic.resetDownloadBaseIP();
            break;
         case DIALOG_ST_ERR_SCONFIG:
         case DIALOG_ST_ERR_NOTICE:
         case DIALOG_ST_ERR_MONSTER:
         case DIALOG_ST_ERR_ITEM:
         case DIALOG_ST_ERR_VIP:
         case DIALOG_ST_ERR_WEAPON:
         case DIALOG_ST_ERR_AIGLOBEDATA:
         case DIALOG_ST_ERR_AIDATA:
            webLogic.resetReadGameServerConfig();
            break;
         case DIALOG_ST_SHOP_BUY:
            shopUIControl.clickBuyConfirm();
            break;
         case DIALOG_ST_SHOP_RECHARGE:
            break;
         case DIALOG_VERSION_OLD:
            Application.OpenURL(CS2WebServer.DataStruct.ServerConfigData._Instance.cdnServersURL.Split(new char[]{'|'})[0]);
            break;
         case DIALOG_ST_EXIT:
            Application.Quit();
            break;
      }
      dialogST = DIALOG_ST_NONE;
      panel_Dialog.SetActive(false);
   }
   
   /// <summary>
   /// Back repeats only the retry cases of confirm, so shop, exit and version codes are cleared
   /// without running their action. The same reset and login return then follow.
   /// </summary>
   public void clickDialogBack() {
      switch (dialogST)
	  {
         case DIALOG_ST_ERR_BASEIP:
            webLogic.resetDownloadBaseIP();
            break;
         case DIALOG_ST_ERR_SCONFIG:
         case DIALOG_ST_ERR_NOTICE:
         case DIALOG_ST_ERR_MONSTER:
         case DIALOG_ST_ERR_ITEM:
         case DIALOG_ST_ERR_VIP:
         case DIALOG_ST_ERR_WEAPON:
         case DIALOG_ST_ERR_AIGLOBEDATA:
         case DIALOG_ST_ERR_AIDATA:
            webLogic.resetReadGameServerConfig();
            break;
      }
      dialogST = DIALOG_ST_NONE;
      panel_Dialog.SetActive(false);
	  
	  if(LoginUIControl.enter_dialog_type == 1 || LoginUIControl.enter_dialog_type == 2) {
         LoginUIControl.enter_dialog_type = 0;
         login_uiCtrl.show_panel_login(); //在注册或者改密码时候弹出对话框, 确定后进入到 登录界面
         login_uiCtrl.hide__lab_about();
      }
   }
   
   public void clickDialogBack_old() {
      switch (dialogST)
	  {
         case DIALOG_ST_ERR_BASEIP:
            webLogic.resetDownloadBaseIP();
            break;
         case DIALOG_ST_ERR_SCONFIG:
         case DIALOG_ST_ERR_NOTICE:
         case DIALOG_ST_ERR_MONSTER:
         case DIALOG_ST_ERR_ITEM:
         case DIALOG_ST_ERR_VIP:
         case DIALOG_ST_ERR_WEAPON:
         case DIALOG_ST_ERR_AIGLOBEDATA:
         case DIALOG_ST_ERR_AIDATA:
            webLogic.resetReadGameServerConfig();
            break;
      }
      dialogST = DIALOG_ST_NONE;
      panel_Dialog.SetActive(false);
   }
}
