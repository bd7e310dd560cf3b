/*
 * Drives the login screen through scripted runs of the example: each test passes a command script
 * to Game.Run or Game.RunIn and checks the printed text, usually only the slice that Game.After
 * cuts out after one command. Runs that share a folder see what an earlier run stored, which is
 * how two tests check that the next start fills in the login name. The accounts named here, such
 * as tester, quick1 and newbie, and the values they load depend on the example's web-server data.
 */
using Xunit;

public class LoginTests
{
    [Fact]
    public void LoginOpensTheMainMenuAndTheNextStartFillsInTheName()
    {
        // The same folder is passed to both runs, so the second start finds what the first one
        // stored after logging in.
        string folder = Game.NewFolder();
        string output = Game.RunIn(folder, Game.Login + "show\nget MainMenuUIControl.btn_modifyName\nget totalALL_net.your_money");
        // The money of 11700 that the last get checks is what logging in as tester loads. The
        // rename button is active for this account, while the next test expects it inactive for
        // quick1.
        Assert.Contains("web: GetMyGunsInfo.aspx -> 1", output);
        Assert.Contains("panels: panel_notice, panel_mainMenu", Game.After(output, "show"));
        Assert.Contains("btn_modifyName (active)", output);
        Assert.Contains("your_money = 11700", output);
        string again = Game.RunIn(folder, "wait 1\nget LoginUIControl.input_loginName.value");
        Assert.Contains("input_loginName.value = tester", again);
    }

    [Fact]
    public void AQuickRegisteredAccountHasNoRenameButton()
    {
        // Replace swaps the credentials in the shared login script, so the same wait, type and
        // click sequence logs in as quick1.
        string output = Game.Run(Game.Login.Replace("tester", "quick1").Replace("pass1", "pass2") + "get MainMenuUIControl.btn_modifyName");
        Assert.Contains("btn_modifyName (inactive)", output);
    }

    [Fact]
    public void AWrongPasswordFailsAndAnEmptyFieldSendsNothing()
    {
        // After the failure dialog is confirmed, typing with no value empties the password field.
        // The second login click must then print nothing at all, not even a web line, which is why
        // the slice is compared to an empty string.
        string output = Game.Run(Game.Login.Replace("pass1", "nope") + "show\nclick DialogControl.clickDialogConfirm\n"
            + "type LoginUIControl.input_loginPwd\nclick LoginUIControl.clickLoginGame\nwait 0.5");
        Assert.Contains("label lab_content: 登录失败，请检查用户名和密码。", Game.After(output, "show"));
        Assert.DoesNotContain("panel_mainMenu", output);
        Assert.Equal("", Game.After(output, "click LoginUIControl.clickLoginGame", 2));
    }

    [Fact]
    public void RegisteringRefusesForbiddenWordsAndTakenNamesAndFillsInTheNewAccount()
    {
        // {0} is the login name and {1} the nickname. Each attempt ends with show, so the n-th
        // show slice belongs to the n-th attempt.
        string register = "click LoginUIControl.clickLoginReg\ntype LoginUIControl.input_regLoginName {0}\n"
            + "type LoginUIControl.input_regLoginPwd pw9\ntype LoginUIControl.input_regNickName {1}\nclick LoginUIControl.clickLoginConfirmReg\nwait 0.1\nshow\n";
        string folder = Game.NewFolder();
        // There are four attempts in order. A login name with a hyphen is refused, and so is a
        // nickname on the forbidden list. 小明 succeeds and copies the name and password into the
        // login fields. A second account named newbie is then refused. The last call shows each
        // forbidden word in the sample replaced by a single #.
        string output = Game.RunIn(folder, "wait 1\n" + string.Format(register, "bad-name", "nick") + "wait 3.1\n"
            + string.Format(register, "newbie", "我是管理员") + "wait 3.1\n"
            + string.Format(register, "newbie", "小明") + "get LoginUIControl.input_loginName.value\nget LoginUIControl.input_loginPwd.value\n"
            + "click DialogControl.clickDialogConfirm\n" + string.Format(register, "newbie", "小红") + "call LoginUIControl.forbidenWordTest GM说admin");
        Assert.Contains("label lab_maskContent: 文字包含敏感字符，请检查", Game.After(output, "show"));
        Assert.Contains("label lab_maskContent: 文字包含敏感字符，请检查", Game.After(output, "show", 2));
        Assert.Contains("label lab_content: 登录名: newbie 密码: pw9 昵称: 小明", Game.After(output, "show", 3));
        Assert.Contains("input_loginName.value = newbie", output);
        Assert.Contains("input_loginPwd.value = pw9", output);
        Assert.Contains("label lab_content: 注册失败，请重新尝试", Game.After(output, "show", 4));
        Assert.Contains("= #说#", output);
        // The next start fills in the name but not the password, which is not kept on the device.
        string again = Game.RunIn(folder, "wait 1\nget LoginUIControl.input_loginName.value\nget LoginUIControl.input_loginPwd.value");
        Assert.Contains("input_loginName.value = newbie", again);
        // The trailing newline proves that the password value is empty, not just that the line
        // begins this way.
        Assert.Contains("input_loginPwd.value = \n", again);
    }

    [Fact]
    public void QuickRegisterMakesANewAccountThatLogsIn()
    {
        // The account data makes the quick account qr5 with nickname 玩家5. The password is matched
        // as any digits. The name it fills into the login field then logs in to the main menu
        // without being typed.
        string output = Game.Run("wait 1\nclick LoginUIControl.clickLoginQuickReg\nwait 0.1\nshow\nclick DialogControl.clickDialogConfirm\n"
            + "get LoginUIControl.input_loginName.value\nclick LoginUIControl.clickLoginGame\nwait 0.5\nshow");
        Assert.Matches("label lab_content: 登录名: qr5 密码: [0-9]+ 昵称: 玩家5", Game.After(output, "show"));
        Assert.Contains("input_loginName.value = qr5", output);
        Assert.Contains("panels: panel_notice, panel_mainMenu", Game.After(output, "show", 2));
    }

    [Fact]
    public void HelpAboutExitAndLinksFromTheLoginScreen()
    {
        // From the first page, Previous lands on help3, and two Next clicks go to help1 and then
        // help2, so the pages wrap at both ends. Confirming the About dialog returns to the login
        // screen. The Exit dialog's confirm prints Application.Quit, and the last two clicks each
        // open a link.
        string output = Game.Run("wait 1\nclick LoginUIControl.clickHelpGame\nshow\nclick HelpUIControl.clickHelpPre\n"
            + "get HelpUIControl.helpImgNow.mainTexture\nclick HelpUIControl.clickHelpNext\nclick HelpUIControl.clickHelpNext\n"
            + "get HelpUIControl.helpImgNow.mainTexture\nclick HelpUIControl.clickHelpBackMenu\nshow\n"
            + "click LoginUIControl.clickAboutGame\nshow\nget DialogControl.dialogST\nclick DialogControl.clickDialogConfirm\nshow\n"
            + "click LoginUIControl.clickExitGame\nshow\nget DialogControl.dialogST\nclick DialogControl.clickDialogConfirm\n"
            + "click LoginUIControl.clickMoreGame\nclick LoginUIControl.btn_message_about_Us");
        Assert.Contains("panels: panel_notice, panel_help\n", Game.After(output, "show"));
        Assert.Contains("mainTexture = help3", Game.After(output, "get HelpUIControl.helpImgNow.mainTexture"));
        Assert.Contains("mainTexture = help2", Game.After(output, "get HelpUIControl.helpImgNow.mainTexture", 2));
        Assert.Contains("panels: panel_notice, panel_login\n", Game.After(output, "show", 2));
        Assert.Contains("label lab_about_02: about", Game.After(output, "show", 3));
        Assert.Contains("dialogST = 91", Game.After(output, "get DialogControl.dialogST"));
        string back = Game.After(output, "show", 4);
        Assert.Contains("panels: panel_notice, panel_login\n", back);
        Assert.DoesNotContain("lab_about_02", back);
        Assert.Contains("label lab_content: 是否退出游戏?", Game.After(output, "show", 5));
        Assert.Contains("dialogST = 90", Game.After(output, "get DialogControl.dialogST", 2));
        Assert.Contains("Application.Quit", Game.After(output, "click DialogControl.clickDialogConfirm", 2));
        Assert.Contains("Application.OpenURL: http://g.10086.cn", output);
        Assert.Contains("Application.OpenURL: http://www.studio-site.example", output);
    }

    [Fact]
    public void AMessageNeedsAnAccountAndOnlyOneIsSentIn20Seconds()
    {
        // Only the words change between the three sends, so the assertions tell them apart by
        // text. hello goes out with no account logged in and is never sent. The second message
        // falls within 20 seconds of the first and is dropped. The third is sent after wait 20.
        // The no-account sign is on at once and off again 2.1 seconds later.
        string send = "click LoginUIControl.click_Message_us\ntype Panel_message_ctrl.ui_input_words {0}\nclick Panel_message_ctrl.btn_send_mesg\n";
        string output = Game.Run("wait 1\n" + string.Format(send, "hello") + "get Panel_message_ctrl.sign_No_account_obj\nwait 2.1\n"
            + "get Panel_message_ctrl.sign_No_account_obj\nclick Panel_message_ctrl.btn_back\n" + Game.Login
            + string.Format(send, "好玩的游戏") + string.Format(send, "second words") + "wait 20\n" + string.Format(send, "third words"));
        Assert.Contains("sign_No_account_obj (active)", Game.After(output, "get Panel_message_ctrl.sign_No_account_obj"));
        Assert.Contains("sign_No_account_obj (inactive)", Game.After(output, "get Panel_message_ctrl.sign_No_account_obj", 2));
        Assert.Contains("playerSuggestions: tester (老兵): 好玩的游戏", output);
        Assert.DoesNotContain("): second words", output);
        Assert.Contains("playerSuggestions: tester (老兵): third words", output);
        Assert.DoesNotContain("): hello", output);
    }
}
