/*
 * Runs the login screen. On start it loads the forbidden-word resource into a static array split
 * on carriage returns, keeps the UI root and the logic objects alive across scene loads, and
 * refills the login fields from PlayerPrefs. Button handlers first check the shared mask flag,
 * then open registration, about, help, exit or message panels, or pass credentials to WebLogic.
 * loginSuccess and sucess_into_Game dismiss the mask and switch to the main menu. The static word
 * helpers back registration validation here and are public for other code.
 */
using System;
using UnityEngine;

public class LoginUIControl : MonoBehaviour
{
    private void Start()
    {
        // The resource must exist: Resources.Load returns null otherwise, and reading text from
        // null throws. Splitting on '\r' alone leaves a leading '\n' on CRLF lines, which the
        // helpers strip with Trim before matching.
        TextAsset textAsset = Resources.Load("forbidenKey", typeof(TextAsset)) as TextAsset;
        LoginUIControl.forbidenKeys = textAsset.text.Split(new char[]
        {
            '\r'
        });
        // These objects are kept so that they survive later scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this.ui_root);
        UnityEngine.Object.DontDestroyOnLoad(this.uiControlObj);
        UnityEngine.Object.DontDestroyOnLoad(this.webLogicObj);
        UnityEngine.Object.DontDestroyOnLoad(this.easyTouchObj);
        UnityEngine.Object.DontDestroyOnLoad(this.netLogicObj);
        UnityEngine.Object.DontDestroyOnLoad(this.SVirtualScreenObj);
        // Each field falls back to an empty string if nothing was saved.
        this.input_loginName.value = PlayerPrefs.GetString("playerLoginName", string.Empty);
        this.input_loginPwd.value = PlayerPrefs.GetString("playerLoginPwd", string.Empty);
    }

    private void Update()
    {
    }

    /// <summary>
    /// Saves the login name but deletes any stored password, so a later start prefills only the
    /// name. The password appears in the field for this session only.
    /// </summary>
    public void setPlayerLoginNameAndLoginPwd(string playerLoginName, string playerLoginPwd)
    {
        PlayerPrefs.SetString("playerLoginName", playerLoginName);
        PlayerPrefs.DeleteKey("playerLoginPwd");
        PlayerPrefs.Save();
        this.input_loginName.value = playerLoginName;
        this.input_loginPwd.value = playerLoginPwd;
    }

    public void clickLoginReg()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.panel_reg.SetActive(true);
        this.loginBox.SetActive(false);
        AdmobInU3D.instance.show_myself();
    }

    /// <summary>
    /// Trims all three registration fields and rejects the entry with a three-second message if any
    /// field contains a forbidden character or word. Otherwise it returns to the login box, starts
    /// registration through WebLogic and shows the registering dialog.
    /// </summary>
    public void clickLoginConfirmReg()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        string playerLoginName = this.input_regLoginName.value.Trim();
        string playerLoginPwd = this.input_regLoginPwd.value.Trim();
        string playerName = this.input_regNickName.value.Trim();
        if (this.checkIsForbiddenKeyWord(playerLoginName) || this.checkIsForbiddenKeyWord(playerLoginPwd) || this.checkIsForbiddenKeyWord(playerName))
        {
            this.maskUIControl.showMask("文字包含敏感字符，请检查", false, 3f);
            return;
        }
        this.panel_reg.SetActive(false);
        this.loginBox.SetActive(true);
        this.webLogic.startReg(playerLoginName, playerLoginPwd, playerName);
        this.dialogControl.showDialogReging();
    }

    public bool checkIsForbiddenKeyWord(string testKeyWord)
    {
        // A string is rejected if it contains any of the characters | , . @ / ? & * + - =, or if
        // its trimmed form contains any trimmed forbidden key. For example, "a.b" fails on the
        // period.
        return testKeyWord.Contains("|") || testKeyWord.Contains(",") || testKeyWord.Contains(".") || testKeyWord.Contains("@") || testKeyWord.Contains("/") || testKeyWord.Contains("?") || testKeyWord.Contains("&") || testKeyWord.Contains("*") || testKeyWord.Contains("+") || testKeyWord.Contains("-") || testKeyWord.Contains("=") || LoginUIControl.isHaveForbidenWord(testKeyWord.Trim());
    }

    public void clickLoginRegBack()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.panel_reg.SetActive(false);
        this.loginBox.SetActive(true);
    }

    public void clickLoginQuickReg()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.dialogControl.showDialogReging();
        this.webLogic.startQuickReg();
        AdmobInU3D.instance.show_myself();
    }

    /// <summary>
    /// Both fields must be non-empty, though the check runs before trimming, so a field holding
    /// only spaces passes it. No forced update may be pending. It then shows a blocking mask and
    /// sends the trimmed credentials to WebLogic.
    /// </summary>
    public void clickLoginGame()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        if (this.input_loginName.value == string.Empty)
        {
            return;
        }
        if (this.input_loginPwd.value == string.Empty)
        {
            return;
        }
        if (CS2WebServer.DataStruct.ServerConfigData._Instance.version != 3.3f && CS2WebServer.DataStruct.ServerConfigData._Instance.isNeedForceUpdateClient)
        {
            this.maskUIControl.showMask("客户端发现新版本，请更新。", false, 2f);
            return;
        }
        this.maskUIControl.showMask("登录中，请等待", true);
        this.webLogic.startLogin(this.input_loginName.value.Trim(), this.input_loginPwd.value.Trim());
        AdmobInU3D.instance.show_myself();
    }

    public void clickMoreGame()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        Application.OpenURL("http://g.10086.cn");
    }

    public void show__lab_about()
    {
        this.lab_about_02.gameObject.SetActive(true);
    }

    public void hide__lab_about()
    {
        this.lab_about_02.gameObject.SetActive(false);
    }

    public void clickAboutGame()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.dialogControl.showDialogAbout();
        LoginUIControl.enter_dialog_type = 1;
        this.panel_login.SetActive(false);
        this.show__lab_about();
        AdmobInU3D.instance.show_myself();
    }

    public void clickHelpGame()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.helpUIControl.showHelp();
        HelpUIControl.enter_type = 1;
        this.panel_login.SetActive(false);
        AdmobInU3D.instance.show_myself();
    }

    public void show_panel_login()
    {
        this.panel_login.SetActive(true);
    }

    public void clickExitGame()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.dialogControl.showDialogExit();
        LoginUIControl.enter_dialog_type = 2;
        this.panel_login.SetActive(false);
        AdmobInU3D.instance.show_myself();
    }

    /// <summary>
    /// Swaps the login panel for the main menu and shows the rename button only for accounts not
    /// created by quick registration. handle_suc_into_MainMenu repeats the same steps.
    /// </summary>
    public void loginSuccess()
    {
        print("loginSuccess");
        this.maskUIControl.dismissMask();
        this.panel_login.SetActive(false);
        this.panel_mainMenu.SetActive(true);
        this.mainMenuUIControl.setModifyNameBtnVisible(!GamePlayerInfo.myBaiscInfo.isQuickReg);
    }

    private void handle_suc_into_MainMenu()
    {
        this.maskUIControl.dismissMask();
        this.panel_login.SetActive(false);
        this.panel_mainMenu.SetActive(true);
        this.mainMenuUIControl.setModifyNameBtnVisible(!GamePlayerInfo.myBaiscInfo.isQuickReg);
    }

    /// <summary>
    /// Starts fetching the player's guns with the stored login name and password.
    /// </summary>
    public void loginSuccess_new_01()
    {
        this.webLogic.start_GetMyGunsInfo(GamePlayerInfo.myBaiscInfo.playerLoginName, GamePlayerInfo.myBaiscInfo.playerLoginPwd);
    }

    /// <summary>
    /// Replaces every occurrence of each trimmed key with a single "#", working in list order. A
    /// later key can fail to match after an earlier replacement: with keys "ab" then "abc", "abcd"
    /// becomes "#cd".
    /// </summary>
    public static string forbidenWordTest(string msg)
    {
        for (int i = 0; i < LoginUIControl.forbidenKeys.Length; i++)
        {
            if (msg.Contains(LoginUIControl.forbidenKeys[i].Trim()))
            {
                msg = msg.Replace(LoginUIControl.forbidenKeys[i].Trim(), "#");
            }
        }
        return msg;
    }

    /// <summary>
    /// Returns true at the first trimmed key found inside msg, and false when no key matches.
    /// </summary>
    public static bool isHaveForbidenWord(string msg)
    {
        int i = 0;
        while (i < LoginUIControl.forbidenKeys.Length)
        {
            if (msg.Contains(LoginUIControl.forbidenKeys[i].Trim()))
            {
                return true;
            }
            i++;
        }
        return false;
    }

    /// <summary>
    /// Runs totalALL_net's data handling first, then makes the same switch to the main menu as
    /// loginSuccess.
    /// </summary>
    public void sucess_into_Game()
    {
        totalALL_net.instance.data_handle();
        this.handle_suc_into_MainMenu();
        AdmobInU3D.instance.show_myself();
    }

    private void btn_message_about_Us()
    {
        Application.OpenURL("http://www.studio-site.example");
    }

    public void click_Message_us()
    {
        this.panel_login.SetActive(false);
        this.panel_message.SetActive(true);
        this.panel_message.GetComponent<Panel_message_ctrl>().contrl_show_on_Enter();
    }

    public void handle_back_from_message()
    {
        this.panel_login.SetActive(true);
        this.panel_message.SetActive(false);
    }

    public UIInput input_loginName;

    public UIInput input_loginPwd;

    public UIInput input_regLoginName;

    public UIInput input_regLoginPwd;

    public UIInput input_regNickName;

    public WebLogic webLogic;

    public DialogControl dialogControl;

    public HelpUIControl helpUIControl;

    public MaskUIControl maskUIControl;

    public MainMenuUIControl mainMenuUIControl;

    public GameObject panel_reg;

    public GameObject loginBox;

    public GameObject panel_login;

    public GameObject panel_mainMenu;

    public GameObject panel_message;

    public GameObject ui_root;

    public GameObject uiControlObj;

    public GameObject webLogicObj;

    public GameObject easyTouchObj;

    public GameObject netLogicObj;

    public GameObject SVirtualScreenObj;

    public static string[] forbidenKeys;

    /// <summary>
    /// Records which button opened the dialog: 1 for about, 2 for exit.
    /// </summary>
    public static int enter_dialog_type = 1;

    public UILabel lab_about_02;
}
