/*
 * Drives the game through scripted Game.Run commands (wait, get, call, click, send, show) and
 * checks the printed output for the waiting mask, the dialog back button, billing callbacks and
 * the Android purchase bridge. Each test builds one script string, runs it, and uses Game.After
 * with a command text and an optional count to aim each assertion at the output of a chosen step.
 */
using Xunit;

public class ScreenPartsTests
{
    [Fact]
    public void TheMaskAddsADotEvery0Point8SecondsAndGoesAfterItsStay()
    {
        // Polls the mask text every 0.2 s; 18 repetitions cover 3.6 s, which is more than one full
        // four-state cycle at 0.8 s per dot (4 × 0.8 = 3.2 s).
        string sample = "wait 0.2\nget MaskUIControl.lab_maskContent.text\n";
        // The first show comes 7.9 s after the mask opened (3.6 + 4.3) and must still find it; the
        // second, at 8.1 s, must find it gone. The second mask, shown without dots for 2 s, is
        // checked the same way at 1.9 s and 2.1 s.
        string output = Game.Run(Game.Login + "call MaskUIControl.showMask waiting True\n" + string.Concat(System.Linq.Enumerable.Repeat(sample, 18))
            + "wait 4.3\nshow\nwait 0.2\nshow\ncall MaskUIControl.showMask hello False 2\nwait 1.9\nshow\nwait 0.2\nshow");
        string texts = "";
        // Collapses repeated readings so texts holds each distinct state once, in order; for
        // example waiting, waiting, waiting . becomes |waiting|waiting .
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(output, "lab_maskContent.text = (.*)\n"))
            if (!texts.EndsWith("|" + m.Groups[1].Value)) texts += "|" + m.Groups[1].Value;
        string cycle = "|waiting|waiting .|waiting . .|waiting . . .";
        // Tripling the cycle lets the observed sequence start at any state and wrap around. The
        // trailing bar stops a shorter text such as waiting . from matching the start of waiting .
        // .
        Assert.Contains(texts + "|", cycle + cycle + cycle + "|");
        // Split yields a leading empty entry, so six parts means at least five distinct readings.
        // That proves the dots wrapped back to plain waiting at least once.
        Assert.True(texts.Split('|').Length >= 6, texts);
        Assert.Contains("label lab_maskContent: waiting", Game.After(output, "show"));
        Assert.DoesNotContain("panel_mask", Game.After(output, "show", 2));
        // The newline right after hello shows that no dot was appended when the second argument is
        // False.
        Assert.Contains("label lab_maskContent: hello\n", Game.After(output, "show", 3));
        Assert.DoesNotContain("panel_mask", Game.After(output, "show", 4));
    }

    [Fact]
    public void DialogBackRetriesALoadButCancelsUpdateQuitAndPurchase()
    {
        // Both base IP addresses point at closed ports, so by 7.5 s the load has failed and the
        // dialog is in state 1.
        string retry = Game.Run("wait 7.5\nget DialogControl.dialogST\nclick DialogControl.clickDialogBack\nget DialogControl.dialogST",
            "--base-ip", "http://127.0.0.1:1", "--base-ip", "http://127.0.0.1:2");
        Assert.Contains("dialogST = 1", retry);
        Assert.Contains("startDownloadBaseIP", Game.After(retry, "click DialogControl.clickDialogBack"));
        Assert.Contains("dialogST = 0", Game.After(retry, "get DialogControl.dialogST", 2));

        // These config overrides produce the forced-update dialog (state 110). Back must neither
        // open the download link nor quit, and after the exit-game click it must leave only the
        // notice and login panels.
        string update = Game.Run("wait 1\nget DialogControl.dialogST\nclick DialogControl.clickDialogBack\nshow\n"
            + "click LoginUIControl.clickExitGame\nclick DialogControl.clickDialogBack\nshow", "--config", "8=3.4", "--config", "9=1");
        Assert.Contains("dialogST = 110", update);
        Assert.DoesNotContain("Application.OpenURL", update);
        Assert.DoesNotContain("Application.Quit", update);
        Assert.Contains("panels: panel_notice, panel_login\n", Game.After(update, "show", 2));

        // Back on the purchase confirmation must cancel without sending a BuyItem.aspx request and
        // must close the dialog panel.
        string purchase = Game.Run(Game.Login + "click MainMenuUIControl.clickMenuToShop\nclick ShopUIControl.clickBuyShopItem bar_shopBG0\n"
            + "click DialogControl.clickDialogBack\nwait 0.1\nshow");
        Assert.DoesNotContain("BuyItem.aspx", purchase);
        Assert.DoesNotContain("panel_Dialog", Game.After(purchase, "show"));
    }

    [Fact]
    public void BillingResultsForEachChannel()
    {
        // On channel 0, a result of 1 is followed by comma-separated key:value pairs, and each
        // pair is printed on its own line. A result of 0 prints the rest of the text as the
        // failure reason and clears isBuySuccessful.
        string mm = Game.Run("wait 1\nsend IAPTools.OnBillingResult 1,leftday:3,OrderID:A77,Paycode:30000000002,tradeID:T9,ORDERTYPE:1\n"
            + "get IAPTools.isBuySuccessful\nsend IAPTools.OnBillingResult 0 user cancelled\nget IAPTools.isBuySuccessful", "--channel", "0");
        Assert.Contains("leftday 3\norderID A77\npaycode 30000000002\ntradeID T9\nordertype 1\n", mm);
        Assert.Contains("isBuySuccessful = True", Game.After(mm, "get IAPTools.isBuySuccessful"));
        Assert.Contains("failed reason 0 user cancelled", mm);
        Assert.Contains("isBuySuccessful = False", Game.After(mm, "get IAPTools.isBuySuccessful", 2));

        // Without --channel the Huawei branch runs: a result of 1 counts as success, and a result
        // of 2 sets isBuySuccessful back to False.
        string huawei = Game.Run("wait 1\nsend IAPTools.OnBillingResult 1\nget IAPTools.isBuySuccessful\n"
            + "send IAPTools.OnBillingResult 2\nget IAPTools.isBuySuccessful\nget IAPTools.isReceiveCallBack");
        Assert.Contains("huawei dosuccess", huawei);
        Assert.Contains("isBuySuccessful = True", Game.After(huawei, "get IAPTools.isBuySuccessful"));
        Assert.Contains("isBuySuccessful = False", Game.After(huawei, "get IAPTools.isBuySuccessful", 2));
    }

    [Fact]
    public void BuyToolsReachTheAndroidBridgeAndBillingIsAnsweredUnpaid()
    {
        // Bridge calls are logged as currentActivity method calls with their arguments. The second
        // DoMMBilling call adds one extra argument, and the log must show it.
        string output = Game.Run("wait 1\ncall BuyTools.initMMIAP app1 key1\ncall BuyTools.DoMMBilling 30000000001 IAPTools OnBillingResult\n"
            + "get IAPTools.isReceiveCallBack\nget IAPTools.isBuySuccessful\ncall BuyTools.DoMMBilling 30000000001 2 IAPTools OnBillingResult\n"
            + "call BuyTools.sendSmsAndroid cp1 svc1 code1 10086 param", "--channel", "0");
        string activity = "Android com.unity3d.player.UnityPlayer.currentActivity.";
        Assert.Contains(activity + "initMMIAP(app1, key1)", output);
        // No payment happens in this run, so each billing request is answered at once with failure
        // reason 0. That still sets isReceiveCallBack but leaves isBuySuccessful false.
        Assert.Contains(activity + "DoMMBilling(30000000001, IAPTools, OnBillingResult)\nfailed reason 0\n", output);
        Assert.Contains("isReceiveCallBack = True", output);
        Assert.Contains("isBuySuccessful = False", output);
        Assert.Contains(activity + "DoMMBilling(30000000001, 2, IAPTools, OnBillingResult)\nfailed reason 0\n", output);
        Assert.Contains(activity + "DoMMBilling(cp1, svc1, code1, 10086, param)", output);
    }
}
