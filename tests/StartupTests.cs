using Xunit;

public class StartupTests
{
    [Fact]
    public void SplashLoadsMainMenuThenTheDataThenLogin()
    {
        string output = Game.Run("wait 0.0667\nget SplashUIControl.loadPercentage\nwait 0.1\nshow\nwait 0.2\nshow");
        Assert.Contains("loadPercentage = 0.25", Game.After(output, "get SplashUIControl.loadPercentage"));
        string loading = Game.After(output, "show");
        Assert.Contains("label lab_maskContent: 服务器基础数据加载中", loading);
        Assert.DoesNotContain("panel_login", loading);
        Assert.Contains("panels: panel_notice, panel_login", Game.After(output, "show", 2));
    }
}
