/*
 * Covers the screens reached from the main menu after logging in: the gun and item shops, the coin
 * exchange, the billboard, setup, rename, single mode, the banner, and WebLogic calls. Each test
 * builds one command script, runs it, and checks money, labels and panel lists in the output,
 * counting show or get occurrences with Game.After to pick the moment. Some runs pass --data with
 * a copied server data folder whose accounts.txt has been rewritten. Others reuse a folder to
 * check what PlayerPrefs.txt or a later start keeps.
 */
using System.IO;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheGunShopSellsAGunForTheMoneyAndAddsKOCoinsAsTheBuildSays()
    {
        // Every gun is bought at login (for_test), so its button's collider is off: the sale is reached by a call.
        string shop = Game.Login + "click MainMenuUIControl.clickMenuToShop\nget Panel_Shop_ctrl.sign_hasBought\n"
            + "click Panel_Shop_ctrl.btn_shop_gun_Total btn_gun_05\nget Dialog_Shop_ctrl.gameObject\n"
            + "call Panel_Shop_ctrl.btn_shop_gun_Total btn_gun_05\nget Dialog_Shop_ctrl.lab_contents_no_jijei\n"
            + "click Dialog_Shop_ctrl.btn_sure__total\nwait 0.1\nshow\ncall Panel_Shop_ctrl.btn_shop_gun_Total btn_gun_10\n"
            + "get Panel_Shop_ctrl.sign_not_enough\nwait 3.1\nget Panel_Shop_ctrl.sign_not_enough\n"
            + "click Panel_Shop_ctrl.btn_shop_Coin_KO_Total btn_coin_01\nclick Dialog_Shop_ctrl.btn_sure__total\n"
            + "get totalALL_net.your_money\nget Panel_Shop_ctrl.gameObject";
        // Money trace for tester: 11700 at login minus 8000 for gun 05 leaves the 3700 shown after
        // the purchase. KO coin pack 01 then adds 1000, giving the 4700 that both the final get
        // and PlayerPrefs.txt show.
        string folder = Game.NewFolder();
        string output = Game.RunIn(folder, shop);
        Assert.Contains("[10] sign_hasBought10 (active)", output);
        // The plain click is refused and the shop dialog stays inactive. Only the call opens it,
        // with lab_contents_no_jijei5 active.
        Assert.Contains("click refused: the collider of btn_gun_05 is disabled", output);
        Assert.Contains("gameObject = dialog_Shop (inactive)", output);
        Assert.Contains("[5] lab_contents_no_jijei5 (active)", Game.After(output, "get Dialog_Shop_ctrl.lab_contents_no_jijei"));
        Assert.Contains("web: YXBBuyGun.aspx -> 1", output);
        Assert.Contains("label lab_your_money: 3700", Game.After(output, "show"));
        Assert.Contains("tester_your_money\t4700", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
        // With 3700 left, gun 10 brings up the not-enough sign, and the sign is inactive again
        // after 3.1 seconds.
        Assert.Contains("(active)", Game.After(output, "get Panel_Shop_ctrl.sign_not_enough"));
        Assert.Contains("(inactive)", Game.After(output, "get Panel_Shop_ctrl.sign_not_enough", 2));
        Assert.Contains("your_money = 4700", output);
        Assert.Contains("gameObject = panel_shop (active)", output);
        // With --no-iap-version true, the same script ends at 3700, so in that build the coin
        // purchase adds nothing.
        string noIAP = Game.Run(shop, "--no-iap-version", "true");
        Assert.Contains("your_money = 3700", noIAP);
    }

    [Fact]
    public void TheItemShopListsTheItemsAndBuysThemWithEitherMoney()
    {
        string output = Game.Run(Game.Login + "click MainMenuUIControl.clickMenuToShop\nshow\nget ShopUIControl.go_YXB\n"
            + "click ShopUIControl.clickBuyShopItem bar_shopBG1\nshow\nget DialogControl.dialogST\nclick DialogControl.clickDialogConfirm\nwait 0.1\nshow\n"
            + "get GamePlayerInfo.myItemList\nclick ShopUIControl.clickBuyShopItem bar_shopBG5\nclick DialogControl.clickDialogConfirm\nwait 0.1\nshow\n"
            + "click ShopUIControl.clickBuyShopItem bar_shopBGMoney2\nshow\nget DialogControl.dialogST\nclick DialogControl.clickDialogConfirm\n"
            + "click ShopUIControl.clickBuyShopItem bar_shopBG2\nclick DialogControl.clickDialogConfirm\nwait 0.1\n"
            + "click ShopUIControl.clickBuyShopItem bar_shopBG2\nclick DialogControl.clickDialogConfirm\nwait 0.1\nshow");
        // The first show follows opening the shop, so its slice holds the slot labels: the
        // description and price of slot 1 and the price of slot 5.
        string slots = Game.After(output, "show");
        Assert.Contains("label lab_itemsIntro1: 减少受到的伤害", slots);
        Assert.Contains("label lab_itemsPrice1: 1500", slots);
        Assert.Contains("label lab_itemsPrice5: 60", slots);
        // go_YXB2 is on and go_YXB3 is off, which tells game-money slots apart from the others.
        Assert.Contains("[2] go_YXB2 (active)\n  [3] go_YXB3 (inactive)", output);
        Assert.Contains("label lab_content: 确认购买道具： 防弹背心 价格： 1500 游戏币 使用期限： 1天12小时", Game.After(output, "show", 2));
        Assert.Contains("dialogST = 94", Game.After(output, "get DialogControl.dialogST"));
        // Game money goes from 5000 to 3500 for slot 1's price of 1500, and KO coins go from 100
        // to 40 for slot 5's price of 60. The item bought from bar_shopBG1 appears first in
        // myItemList as itemID 2.
        string bought = Game.After(output, "show", 3);
        Assert.Contains("label lab_content: 购买 防弹背心 成功", bought);
        Assert.Contains("label lab_yxb: 3500", bought);
        Assert.Contains("[0] {itemID = 2 ", output);
        string kob = Game.After(output, "show", 4);
        Assert.Contains("label lab_content: 购买 改名卡 成功", kob);
        Assert.Contains("label lab_kob: 40", kob);
        // bar_shopBGMoney2 opens a different dialog kind, with a price in yuan. bar_shopBG2 is
        // then bought twice. The server answers 0 with its message, and the last show, after the
        // second purchase, carries the failure dialog.
        Assert.Contains("label lab_content: 确认购买道具： KO币50个 价格： 5元", Game.After(output, "show", 5));
        Assert.Contains("dialogST = 80", Game.After(output, "get DialogControl.dialogST", 2));
        Assert.Contains("web: YXBBuyItem.aspx -> 0 余额不足", output);
        Assert.Contains("label lab_content: 购买失败", Game.After(output, "show", 6));
    }

    [Fact]
    public void ExchangeChecksTheNumberAndTheCoinsThenUpdatesBothLabels()
    {
        // {0} is the amount typed. Each attempt ends with its own show, so the three slices line
        // up with abc, 500 and 5.
        string exchange = "click ShopUIControl.clickExchangeKOBToYXB\ntype ShopUIControl.input_exchangeKOB {0}\nclick ShopUIControl.clickExchangeConfirm\nwait 0.1\nshow\nwait 3\n";
        // abc is not a number, and 500 is more than the 100 KO coins tester holds. 5 coins
        // succeed: game money goes from 5000 to 5500 and KO coins from 100 to 95, so each KO coin
        // brings 100.
        string output = Game.Run(Game.Login + "click MainMenuUIControl.clickMenuToShop\n" + string.Format(exchange, "abc")
            + string.Format(exchange, "500") + string.Format(exchange, "5") + "click ShopUIControl.clickGuanFangRecharge");
        Assert.Contains("label lab_maskContent: 请输入正确的数值", Game.After(output, "show"));
        Assert.Contains("label lab_maskContent: 需要兑换的KO币数量不足，请购买。", Game.After(output, "show", 2));
        string done = Game.After(output, "show", 3);
        Assert.Contains("label lab_content: 兑换成功", done);
        Assert.Contains("label lab_yxb: 5500", done);
        Assert.Contains("label lab_kob: 95", done);
        // The port in the recharge link is matched by a pattern rather than a fixed number.
        Assert.Matches("Application.OpenURL: http://127.0.0.1:[0-9]+/gfcz.aspx", output);
    }

    [Fact]
    public void TheBillboardShowsTheRowsAndTheRankOrNone()
    {
        // Opens the billboard, waits for its rows, shows them and goes back to the menu. The same
        // script is used for three account setups.
        string board = "click MainMenuUIControl.clickMenuToBillboard\nwait 0.1\nshow\nclick BillboardUIControl.clickBillboardBackToMenu\nshow";
        // sniper is ranked 2nd. Rows are ordered by kills, with 30 in row 0 and sniper's nickname
        // with 25 in row 1.
        string output = Game.Run(Game.Login.Replace("tester", "sniper").Replace("pass1", "pass3") + board);
        string rows = Game.After(output, "show");
        Assert.Contains("label lab_myRank: 您的排名:2\nlabel lab_playerNames0: 老兵\nlabel lab_playerNames1: 神枪手", rows);
        Assert.Contains("label lab_kills0: 30\nlabel lab_kills1: 25", rows);
        Assert.Contains("label lab_deaths3: 15\n", rows);
        Assert.Contains("panels: panel_notice, panel_mainMenu\n", Game.After(output, "show", 2));
        // A freshly quick-registered account logs in and gets the no-rank text instead of a
        // number.
        string fresh = Game.Run("wait 1\nclick LoginUIControl.clickLoginQuickReg\nwait 0.1\nclick DialogControl.clickDialogConfirm\n"
            + "click LoginUIControl.clickLoginGame\nwait 0.5\n" + board);
        Assert.Contains("label lab_myRank: 您的排名:暂无", fresh);
        // With accounts.txt rewritten to hold only tester, the billboard gets neither a rank nor a
        // single name row.
        string data = Game.DataCopy();
        File.WriteAllText(Path.Combine(data, "accounts.txt"), "tester|pass1|老兵|100|5000|0|10|0");
        string empty = Game.Run(Game.Login + board, "--data", data);
        Assert.Contains("label lab_myRank: 您的排名:暂无", Game.After(empty, "show"));
        Assert.DoesNotContain("lab_playerNames", empty);
    }

    [Fact]
    public void SetupChangesVolumeAndControlKeepsThemAndReturnsWhereItCameFrom()
    {
        // The music slider sets the listener volume at once. Both slider values are still there in
        // a second run in the same folder. Setup opened from the battle menu returns to the battle
        // menu, not to the main menu.
        string folder = Game.NewFolder();
        string output = Game.RunIn(folder, Game.Login + "click MainMenuUIControl.clickMenuToSetup\nslide SetupUIControl.musicProgressBar 0.2\n"
            + "slide SetupUIControl.controlProgressBar 0.9\nget AudioListener.volume\nclick SetupUIControl.clickSetupBackToMenu\nshow\n"
            + "click MainMenuUIControl.clickMenuToSingleMode\nclick SelectMapUIControl.clickForCreateRealRoom selectMap1\nwait 2\n"
            + "click BattleUIControl.clickBattleMenuToSetup\nclick SetupUIControl.clickSetupBackToMenu\nget BattleUIControl.panel_battleMenu");
        Assert.Contains("volume = 0.2", output);
        Assert.Contains("panels: panel_notice, panel_mainMenu\n", Game.After(output, "show"));
        Assert.Contains("panel_battleMenu (active)", output);
        string again = Game.RunIn(folder, "wait 1\nget AudioListener.volume\nget SetupUIControl.controlFactorValue");
        Assert.Contains("volume = 0.2", again);
        Assert.Contains("controlFactorValue = 0.9", again);
    }

    [Fact]
    public void RenameSendsTheNewNameAndShowsTheAnswer()
    {
        // {0} is the new nickname, and each attempt closes its dialog with the back button. 新名字 is
        // accepted. 神枪手, a nickname already on the billboard, is refused, so after the second
        // attempt playerName still reads 新名字.
        string rename = "click MainMenuUIControl.clickMenuToModifyName\ntype MainMenuUIControl.input_modifyName {0}\n"
            + "click MainMenuUIControl.clickConfirmModifyName\nwait 0.1\nshow\nclick DialogControl.clickDialogBack\n";
        string output = Game.Run(Game.Login + string.Format(rename, "新名字") + "get GamePlayerInfo.myBaiscInfo.playerName\n"
            + string.Format(rename, "神枪手") + "get GamePlayerInfo.myBaiscInfo.playerName");
        Assert.Contains("label lab_content: 昵称修改成功，点击返回继续", Game.After(output, "show"));
        Assert.Contains("label lab_content: 昵称修改失败，点击返回继续", Game.After(output, "show", 2));
        Assert.Contains("playerName = 新名字", Game.After(output, "get GamePlayerInfo.myBaiscInfo.playerName", 2));
    }

    [Fact]
    public void SingleModeLoadsTheChosenMapOffline()
    {
        // While the room is being created, the mask is shown. After 2 seconds Map02 is loaded, the
        // mask is gone and Photon runs in offline mode, and the back button returns to the main
        // menu.
        string output = Game.Run(Game.Login + "click MainMenuUIControl.clickMenuToSingleMode\nclick SelectMapUIControl.clickForCreateRealRoom selectMap2\n"
            + "show\nwait 2\nshow\nget PhotonNetwork.PhotonServerSettings.HostType\nclick SelectMapUIControl.clickSingleBackToMenu\nshow");
        Assert.Contains("label lab_maskContent: 正在创建房间，请等待", Game.After(output, "show"));
        Assert.Contains("Loaded level Map02", output);
        Assert.DoesNotContain("panel_mask", Game.After(output, "show", 2));
        Assert.Contains("HostType = OfflineMode", output);
        Assert.Contains("panels: panel_notice, panel_mainMenu\n", Game.After(output, "show", 3));
    }

    [Fact]
    public void BackToLoginHelpFromTheMenuAndTheBanner()
    {
        // The banner is hidden in setup and in lobby selection and is shown in help and back on
        // the login screen. Each get is read by its count, so the order of the four checks follows
        // the order of the screens.
        string output = Game.Run(Game.Login + "click MainMenuUIControl.clickMenuToSetup\nget AdmobInU3D.isShowing\n"
            + "click SetupUIControl.clickSetupBackToMenu\nclick MainMenuUIControl.clickMenuToHelp\nget AdmobInU3D.isShowing\n"
            + "click HelpUIControl.clickHelpBackMenu\nshow\nclick MainMenuUIControl.clickMenuToMultiMode\nget AdmobInU3D.isShowing\n"
            + "click SelectLobbyUIControl.clickSelectLobbyBackToMenu\nclick MainMenuUIControl.clickMenuToBackLogin\nshow\nget AdmobInU3D.isShowing");
        Assert.Contains("isShowing = False", Game.After(output, "get AdmobInU3D.isShowing"));
        Assert.Contains("isShowing = True", Game.After(output, "get AdmobInU3D.isShowing", 2));
        Assert.Contains("panels: panel_notice, panel_mainMenu\n", Game.After(output, "show"));
        Assert.Contains("isShowing = False", Game.After(output, "get AdmobInU3D.isShowing", 3));
        Assert.Contains("panels: panel_notice, panel_login\n", Game.After(output, "show", 2));
        Assert.Contains("isShowing = True", Game.After(output, "get AdmobInU3D.isShowing", 4));
    }

    [Fact]
    public void WebLogicCallsUpdateWhatTheySet()
    {
        // The calls run against sniper, whose kill count is 25 on the billboard. The password is
        // changed to newpass, and the later sniper calls use newpass.
        string output = Game.Run(Game.Login.Replace("tester", "sniper").Replace("pass1", "pass3")
            + "call WebLogic.startAddKillPoints sniper pass3 5\ncall WebLogic.startAddDeadPoints sniper pass3 2\n"
            + "call WebLogic.startOnPassMonsterWave sniper pass3 2\ncall WebLogic.startGetOtherPlayerInformation 新兵\n"
            + "call WebLogic.startModifyPwd sniper pass3 newpass\ncall WebLogic.startLoadLobbyVitrualRoom 0 True\n"
            + "call WebLogic.startGetSelfItemInfo sniper newpass\nwait 0.1\nget DialogControl.dialogST\nget GamePlayerInfo.myChildGameInfo\n"
            + "call WebLogic.startBuyItemWithYXB tester pass1 3\ncall WebLogic.startBuyItemWithYXB sniper newpass 1\n"
            + "call WebLogic.startGetSelfItemInfo tester pass1\nwait 0.1\n"
            + "get GamePlayerInfo.otherPlayerBaiscInfo.playerName\nget GamePlayerInfo.otherPlayerChildGameInfo.deadPoint\n"
            + "get GamePlayerInfo.myBaiscInfo.playerLoginPwd\nget Pool_RoomList.lobby1RoomList\nget GamePlayerInfo.myItemList");
        // killPoint 30 is the billboard's 25 plus the 5 added. The first item-info fetch uses
        // newpass, and the dialogST check follows it.
        string mine = Game.After(output, "get GamePlayerInfo.myChildGameInfo");
        Assert.Contains("silverMoney = 2200", mine);
        Assert.Contains("killPoint = 30", mine);
        Assert.Contains("deadPoint = 14", mine);
        Assert.Contains("dialogST = 16", output);
        Assert.Contains("otherPlayerBaiscInfo.playerName = 新兵", output);
        Assert.Contains("otherPlayerChildGameInfo.deadPoint = 20", output);
        Assert.Contains("playerLoginPwd = newpass", output);
        Assert.Matches("\\[0\\] \\{lobbyID = 0 roomName = .+ mapID = 1 ", output);
        // The last item-info fetch is for tester, so myItemList then starts with item 3, which
        // tester bought, rather than sniper's item 1.
        Assert.Contains("[0] {itemID = 3 ", Game.After(output, "get GamePlayerInfo.myItemList"));
    }

    [Fact]
    public void TheBillboardFillsThirtyRowsAtMostAndStillGivesALowerRank()
    {
        // A copied data folder is filled with 40 generated accounts so the billboard has more
        // players than rows.
        string data = Game.DataCopy();
        System.Text.StringBuilder accounts = new System.Text.StringBuilder();
        // Accounts p40 down to p1 each have the sixth field equal to i and are joined by CRLF.
        // TrimEnd removes the final line break.
        for (int i = 40; i > 0; i--) accounts.Append("p" + i + "|pw|玩家" + i + "|0|0|" + i + "|1|0\r\n");
        File.WriteAllText(Path.Combine(data, "accounts.txt"), accounts.ToString().TrimEnd());
        string output = Game.Run(Game.Login.Replace("tester", "p5").Replace("pass1", "pw") + "click MainMenuUIControl.clickMenuToBillboard\nwait 0.1\nshow", "--data", data);
        string rows = Game.After(output, "show");
        // Ranked by that field, p5 is 40 − 5 + 1 = 36th. The 30 rows run from 玩家40 in row 0 to
        // 玩家11 in row 29, so 玩家10 is left out even though a lower rank is still given.
        Assert.Contains("label lab_myRank: 您的排名:36", rows);
        Assert.Contains("label lab_playerNames0: 玩家40\n", rows);
        Assert.Contains("label lab_playerNames29: 玩家11\n", rows);
        Assert.DoesNotContain("玩家10\n", rows);
    }
}
