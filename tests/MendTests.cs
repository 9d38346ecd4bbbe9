/*
 * Covers two Home entry points. The package screen's Buy closes it and pays 960 gold. A first
 * visit to the daily challenge opens its help page.
 */
using System.Collections.Generic;
using Xunit;

public class MendTests
{
    [Fact]
    public void HomesPackageButtonOpensThePackageAndBuyAdds960Gold()
    {
        var run = HostRun.Play("call Home OpenPackage\nshow\ncall Package Buy\nshow\n");
        Assert.Contains("[Package]", run.After("call Home OpenPackage"));
        Assert.DoesNotContain("[Package]", run.After("call Package Buy"));
        // No gold is saved at the start, so 960 is the whole purchase.
        Assert.Contains("gold = 960", run.After("call Package Buy"));
        Assert.Equal("1", run.Prefs["Package"]);
    }

    [Fact]
    public void FirstVisitToDailyShowsTheHelpPage()
    {
        // Chapter8 unlocks the daily challenge. DailyHelp is not saved, so the help page opens.
        var run = HostRun.Play("call Home ToDailyScene\nshow\n", new Dictionary<string, object> { ["Chapter8"] = 1 });
        Assert.DoesNotContain("[exception]", run.Output);
        Assert.Contains("Explanation/Text_Title = 每日挑战", run.Output);
        Assert.Matches("Explanation/Text_Explanation = 每天.*五关", run.Output);
    }
}
