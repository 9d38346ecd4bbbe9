/*
 * Finds an extra word in level 1_2 with nine already collected. It checks that the collector shows
 * 10/10, pays 30 gold and resets to 0/10, and that its help opens the explanation page.
 */
using System.Collections.Generic;
using Xunit;

public class ExtraWordsTests
{
    [Fact]
    public void TheTenthExtraWordLetsTheCollectorPay30Gold()
    {
        // Nine saved plus the dragged extra word 山火 reach the 10 needed for the reward.
        var run = HostRun.Play("call Home Play\ndrag 山 火\ncall Game OpenExtraWords\nshow\ncall ExtraWords GetReward\nshow\ncall ExtraWords Help\nshow\n",
            new Dictionary<string, object> { ["CurrentLevel"] = "1_2", ["ExtraWordsCollect"] = 9 });
        Assert.Contains("ExtraWords/Text_Progress = 10/10", run.After("call Game OpenExtraWords"));
        Assert.Contains("= 山火", run.After("call Game OpenExtraWords"));
        Assert.Contains("ExtraWords/Text_Progress = 0/10", run.After("call ExtraWords GetReward"));
        Assert.Contains("Explanation/Text_Title = 额外词语", run.After("call ExtraWords Help"));
        // No gold is saved at the start, so the 30 is the whole reward.
        Assert.Equal("30", run.Prefs["Gold"]);
        Assert.Equal("0", run.Prefs["ExtraWordsCollect"]);
    }
}
