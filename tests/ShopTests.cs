using Xunit;

public class ShopTests
{
    [Fact]
    public void APackAddsItsGoldAndNoAdsHidesTheAdRow()
    {
        var run = HostRun.Play("call Home OpenShop\nshow\ncall Shop Buy 0.99\nshow\ncall Shop Buy -1\nshow\n");
        Assert.Contains("Shop/adObj/Text = 去广告", run.After("call Home OpenShop"));
        Assert.Contains("gold = 240", run.After("call Shop Buy 0.99"));
        Assert.DoesNotContain("Shop/adObj", run.After("call Shop Buy -1"));
        Assert.Equal("240", run.Prefs["Gold"]);
        Assert.True(run.Prefs.ContainsKey("Bo_NoAdv"));
    }
}
