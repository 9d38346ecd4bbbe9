/*
 * Checks that a priced pack adds gold and the no-ads purchase removes the ad row, and that closing
 * the shop unbought after a hint popup offers a free hint once.
 */
using System.Collections.Generic;
using Xunit;

public class ShopTests
{
    [Fact]
    public void APackAddsItsGoldAndNoAdsHidesTheAdRow()
    {
        // Buy -1 is the no-ads item, shown by Bo_NoAdv being saved, while 0.99 is the pack worth
        // 240 gold.
        var run = HostRun.Play("call Home OpenShop\nshow\ncall Shop Buy 0.99\nshow\ncall Shop Buy -1\nshow\n");
        Assert.Contains("Shop/adObj/Text = 去广告", run.After("call Home OpenShop"));
        Assert.Contains("gold = 240", run.After("call Shop Buy 0.99"));
        Assert.DoesNotContain("Shop/adObj", run.After("call Shop Buy -1"));
        Assert.Equal("240", run.Prefs["Gold"]);
        Assert.True(run.Prefs.ContainsKey("Bo_NoAdv"));
    }

    [Fact]
    public void ClosingWithoutBuyingAfterAShortHintOffersOneFreeHint()
    {
        // Starting from level 1_2, watching the free-hint popup reveals 火 in an empty answer slot.
        var run = HostRun.Play("call Home Play\nwait 2\ncall Game Tip\ncall FreeGoldTip Close\ncall Game OpenShop\ncall Shop Close\nshow\n"
            + "call FreeTipTip Watch\nwait 1\nshow\n", new Dictionary<string, object> { ["CurrentLevel"] = "1_2" });
        Assert.Contains("[FreeTipTip]", run.Of("call Shop Close", "show"));
        Assert.Contains("EmptyAnswer(Clone)/Empty(Clone)/text = 火", run.After("call FreeTipTip Watch"));
        Assert.DoesNotContain("[FreeTipTip]", run.After("call FreeTipTip Watch"));
    }
}
