/*
 * Plays levels in the host process and checks the free-gold offers. An ad-watch offer pays 59 gold
 * and the click offer that follows pays 250 more. With ads turned off, a hint gives nothing and
 * watching only shows the no-ad message.
 */
using System.Collections.Generic;
using Xunit;

public class AdGoldTests
{
    [Fact]
    public void WatchingAnAdPays59AndTheClickOfferPays250()
    {
        // Level 1_2 is saved as current so that Play opens it. Each Watch is followed by wait 2
        // before show, so that time passes before the state is read.
        var run = HostRun.Play("call Home Play\ncall Game OpenFreeGold\nshow\ncall FreeGoldTip Watch\nwait 2\nshow\n"
            + "call MainCanvas OpenScene ClickGoldTip\ncall ClickGoldTip Watch\nwait 2\nshow\n",
            new Dictionary<string, object> { ["CurrentLevel"] = "1_2" });
        Assert.Contains("FreeGoldTip/coinText = 59", run.After("call Game OpenFreeGold"));
        Assert.Contains("gold = 59", run.After("call FreeGoldTip Watch"));
        Assert.DoesNotContain("[FreeGoldTip]", run.After("call FreeGoldTip Watch"));
        // 59 from the first offer plus 250 from the click offer, starting from no gold, gives 309
        // saved.
        Assert.Equal("309", run.Prefs["Gold"]);
    }

    [Fact]
    public void WithNoAdTheHintOffersNothingAndWatchingTips()
    {
        // PlayWithoutAds sets GAME_NO_ADS for the host, so this run has no ad to show.
        var run = HostRun.PlayWithoutAds("call Home Play\ncall Game Tip\nshow\ncall Game OpenFreeGold\ncall FreeGoldTip Watch\nshow\n",
            new Dictionary<string, object> { ["CurrentLevel"] = "1_2" });
        Assert.DoesNotContain("[FreeGoldTip]", run.Of("call Game Tip", "show"));
        Assert.Contains("木有广告!!!", run.Of("call FreeGoldTip Watch", "show"));
        Assert.Contains("gold = 0", run.Of("call FreeGoldTip Watch", "show"));
    }
}
