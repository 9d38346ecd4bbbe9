/*
 * Opens a ready gift box, spins it, then takes the offer to double the spun gold. It checks the
 * totals and that the box is not ready again right after.
 */
using System.Collections.Generic;
using Xunit;

public class GiftBoxTests
{
    [Fact]
    public void AReadyBoxSpinsGoldIntoTheTotalAndOffersToDoubleIt()
    {
        // efftime is saved as a tick count that the box treats as ready.
        var run = HostRun.Play("call Home OpenBox\ncall GoldReward Spin\nwait 6\nshow\ncall FreeGoldTip Watch\nwait 2\ncall Home OpenBox\nshow\n",
            new Dictionary<string, object> { ["efftime"] = "630000000000000000", ["Gold"] = 500, ["Chapter"] = 3 });
        // The first group is the offered amount shown on FreeGoldTip, and the second is the gold
        // total shown below it.
        var offer = System.Text.RegularExpressions.Regex.Match(run.Output, @"FreeGoldTip/coinText = (\d+)\s+gold = (\d+)");
        Assert.True(offer.Success, run.Output);
        int spun = int.Parse(offer.Groups[1].Value);
        Assert.InRange(spun, 30, 69);
        Assert.Equal(500 + spun, int.Parse(offer.Groups[2].Value));
        Assert.Contains("FreeGoldTip/doubleText = 观看视频获得双倍奖励!", run.Output);
        // Doubling adds the spun amount a second time. For example, a spin of 40 gives 540, then
        // 580.
        Assert.Equal((500 + 2 * spun).ToString(), run.Prefs["Gold"]);
        // The output after the second OpenBox holds the not-ready tip.
        Assert.Contains("Home/Text_Tip = 礼包还没有准备好哦～", run.After("call Home OpenBox\n> show"));
    }
}
