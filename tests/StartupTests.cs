/*
 * Checks startup through Game.Run scripts: the splash and notice sequence, base IP download
 * retries, data loading and its dialog codes, the test-client config, forced updates, and
 * tolerance of other line endings. Tests that change data files edit the directory returned by
 * Game.DataCopy and pass it with --data. They then assert on the output that Game.After picks out.
 */
using System.IO;
using Xunit;

public class StartupTests
{
    [Fact]
    public void SplashLoadsMainMenuThenTheDataThenLoginWhileTheNoticeScrollsAway()
    {
        // Timing trace: at 0.0667 s a quarter of the load is done. At 0.1667 s the mask still
        // shows the loading text and no login panel is up. At 0.3667 s the notice and login panels
        // are up, and 12 s later the notice has gone.
        string output = Game.Run("wait 0.0667\nget SplashUIControl.loadPercentage\nwait 0.1\nshow\nwait 0.2\nshow\n"
            + "get NoticeUIControl.transform.localPosition\nwait 12\nshow");
        Assert.Contains("loadPercentage = 0.25", Game.After(output, "get SplashUIControl.loadPercentage"));
        string loading = Game.After(output, "show");
        Assert.Contains("label lab_maskContent: 服务器基础数据加载中", loading);
        Assert.DoesNotContain("panel_login", loading);
        Assert.Contains("panels: panel_notice, panel_login\nlabel lab_notice: 欢迎来到测试服务器", Game.After(output, "show", 2));
        string notice = Game.After(output, "get NoticeUIControl.transform.localPosition");
        // y stays at 325 while x has already left its start at 1920, so the notice is moving
        // sideways.
        Assert.Contains(", 325, 0)", notice);
        Assert.DoesNotContain("(1920, 325, 0)", notice);
        Assert.Contains("panels: panel_login\n", Game.After(output, "show", 3));
    }

    [Fact]
    public void WithNoBaseIPServerEveryAddressIsTriedThenTheDialogRetries()
    {
        // At 1 s the first address is still being tried (state 0). By 7.5 s both closed ports have
        // refused, and the failure dialog is in state 1.
        string output = Game.Run("wait 1\nget DialogControl.dialogST\nwait 6.5\nshow\nget DialogControl.dialogST\n"
            + "click DialogControl.clickDialogConfirm\nget DialogControl.dialogST",
            "--base-ip", "http://127.0.0.1:1", "--base-ip", "http://127.0.0.1:2");
        Assert.Contains("dialogST = 0", Game.After(output, "get DialogControl.dialogST"));
        // The second port's refusal in the output shows that the list was walked past the first
        // address.
        Assert.Contains("Connection refused (127.0.0.1:2)", Game.After(output, "wait 6.5"));
        Assert.Contains("label lab_content: 加载数据失败", Game.After(output, "show"));
        Assert.Contains("dialogST = 1", Game.After(output, "get DialogControl.dialogST", 2));
        // Confirm restarts the base IP download, which returns the dialog to state 0.
        Assert.Contains("startDownloadBaseIP", Game.After(output, "click DialogControl.clickDialogConfirm"));
        Assert.Contains("dialogST = 0", Game.After(output, "get DialogControl.dialogST", 3));
    }

    [Fact]
    public void AMissingDataFileGivesItsCodeAndConfirmRereadsTheConfiguration()
    {
        string data = Game.DataCopy();
        File.Delete(Path.Combine(data, "ItemData.txt"));
        string output = Game.Run("wait 1\nshow\nget DialogControl.dialogST\nclick DialogControl.clickDialogConfirm\nwait 0.1\n"
            + "get DialogControl.dialogST", "--data", data);
        Assert.Contains("label lab_content: 加载数据失败", Game.After(output, "show"));
        Assert.DoesNotContain("panel_login", Game.After(output, "show"));
        Assert.Contains("dialogST = 5", Game.After(output, "get DialogControl.dialogST"));
        // Confirm reads the configuration again, starting with the notice. With ItemData.txt still
        // absent, the load fails again at code 5.
        Assert.Contains("read notice", Game.After(output, "wait 0.1"));
        Assert.Contains("dialogST = 5", Game.After(output, "get DialogControl.dialogST", 2));
    }

    [Theory]
    [InlineData("ForbidenLogin", "True")]
    [InlineData(null, "True")]
    [InlineData("Normal", "False")]
    public void TheTestConfigDecidesWhetherThisIsAForbiddenTestClient(string text, string forbidden)
    {
        string data = Game.DataCopy();
        string file = Path.Combine(data, "cs2TestConfig.txt");
        // A missing file counts the same as ForbidenLogin and makes the client forbidden. Only
        // other text, such as Normal, clears the flag.
        if (text == null) File.Delete(file);
        else File.WriteAllText(file, text + "\r\n");
        string output = Game.Run("wait 1\nget WebLogic.isForbidenLogin", "--data", data);
        Assert.Contains("isForbidenLogin = " + forbidden, output);
    }

    [Fact]
    public void ANewerForcedVersionAsksForTheUpdateAndRefusesLogin()
    {
        // Game.Login runs after confirm to check that login is still refused: no Login.aspx
        // request goes out, and the mask repeats the update message.
        string output = Game.Run("wait 1\nget DialogControl.dialogST\nshow\nclick DialogControl.clickDialogConfirm\n" + Game.Login + "show",
            "--config", "8=3.4", "--config", "9=1");
        Assert.Contains("dialogST = 110", Game.After(output, "get DialogControl.dialogST"));
        Assert.Contains("label lab_content: 客户端发现新版本，请更新。", Game.After(output, "show"));
        // Confirm opens the download URL on the local test server. The pattern accepts any port.
        Assert.Matches("Application.OpenURL: http://127.0.0.1:[0-9]+/download\n", Game.After(output, "click DialogControl.clickDialogConfirm"));
        Assert.DoesNotContain("Login.aspx", output);
        Assert.Contains("label lab_maskContent: 客户端发现新版本，请更新。", Game.After(output, "show", 2));
    }

    [Theory]
    [InlineData("CSNotice.txt", 3)]
    [InlineData("MonsterWaveData.txt", 4)]
    [InlineData("VIPData.txt", 6)]
    [InlineData("WeaponData.txt", 7)]
    [InlineData("AIGolbeData.txt", 8)]
    [InlineData("AIData.txt", 9)]
    public void EachMissingDataFileStopsTheLoadWithItsCode(string file, int code)
    {
        // Removing each listed file must stop the load at that file's own dialog state, with no
        // login panel; ItemData.txt (code 5) is covered by the earlier test.
        string data = Game.DataCopy();
        File.Delete(Path.Combine(data, file));
        string output = Game.Run("wait 1\nget DialogControl.dialogST\nshow", "--data", data);
        Assert.Contains("dialogST = " + code + "\n", output);
        Assert.DoesNotContain("panel_login", Game.After(output, "show"));
    }

    [Fact]
    public void DataLinesEndingInLFWithBlankLinesReadTheSame()
    {
        string data = Game.DataCopy();
        foreach (string file in Directory.GetFiles(data, "*.txt"))
            File.WriteAllText(file, File.ReadAllText(file).Replace("\r\n", "\n\n") + "\n");
        string output = Game.Run(Game.Login + "show\nget Pool_ItemData.itemDataDict.Count\nget Pool_AI.aiDataDict.Count", "--data", data);
        Assert.Contains("panels: panel_notice, panel_mainMenu", Game.After(output, "show"));
        // Six items and four AI entries are expected, so every record still has to be read.
        Assert.Contains("itemDataDict.Count = 6", output);
        Assert.Contains("aiDataDict.Count = 4", output);
    }
}
