/*
 * Pages through helpImgs in a help panel. On leaving, it hands control back to the screen named by
 * the static enter_type: 1 shows the login panel, 2 shows the main menu, and any other value only
 * hides the panel.
 */
using UnityEngine;

public class HelpUIControl : MonoBehaviour {
   public static int enter_type = 1;
   
   public LoginUIControl login_uiCtrl;
   public MainMenuUIControl mainMenu_uiCtrl;
   public GameObject panel_Help;
   public Texture2D[] helpImgs;
   public int helpStep;
   public UITexture helpImgNow;
   
   private void Start() {
	}
	
	// Update is called once per frame
    private void Update() {}
   
   /// <summary>
   /// Stepping wraps around at both ends: with four images, step 0 goes to 3 here, and step 3 goes
   /// to 0 in clickHelpNext.
   /// </summary>
   public void clickHelpPre() {
      helpStep--;
	  if(helpStep<0)
		helpStep = helpImgs.Length-1;
      helpImgNow.mainTexture = helpImgs[helpStep];
   }
   
   public void clickHelpNext() {
      helpStep++;
	  if(helpStep>=helpImgs.Length)
		helpStep = 0;
      helpImgNow.mainTexture = helpImgs[helpStep];
   }
   
   //返回游戏
   public void clickHelpBackMenu() {
      panel_Help.SetActive(false);
      if (enter_type == 1) {
         login_uiCtrl.show_panel_login();
      }
      else if (enter_type == 2) {
         mainMenu_uiCtrl.show_Mainmenu();
      }
   }
   
   //出现帮助文档
   public void showHelp() {
      panel_Help.SetActive(true);
   }
}
