/*
 * Launches once with no prefs and once with prefs staged as an expired theme trial from a previous
 * day, checking the first-launch unlock, the trial rollback, the daily resets and quitting on
 * Escape.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchUnlocksChapterOneAndHomeShowsTheBoxCountdown()
    {
        var run = HostRun.Play("show\n");
        Assert.Equal("1", run.Prefs["Chapter1"]);
        Assert.Matches(@"Home/timeText = (\d\d:)?\d\d:\d\d", run.Output);
        Assert.Contains("[sound] sound4 loop", run.Output);
    }

    [Fact]
    public void ExpiredTrialRevertsTheThemeNewDayResetsDailyCountersAndBackQuits()
    {
        var run = HostRun.Play("show\nkey Escape\nshow\n", new Dictionary<string, object>
        {
            ["First"] = 1, ["Chapter1"] = 1, ["ThemeID"] = 3, ["beforeChapter"] = 2, ["ChapterPay1"] = 1,
            ["TryTime"] = DateTime.Now.AddDays(-4).Ticks.ToString(), ["NewDay"] = DateTime.Now.AddDays(-1).Day,
            ["DailyLv3"] = 7, ["shuffle_videocount"] = 2,
        });
        Assert.Contains("[TryOutOfDate]", run.Output);
        Assert.Equal("2", run.Prefs["ThemeID"]);
        Assert.Equal("0", run.Prefs["ChapterPay1"]);
        Assert.False(run.Prefs.ContainsKey("DailyLv3"));
        Assert.False(run.Prefs.ContainsKey("shuffle_videocount"));
        Assert.Contains("[device] quit", run.After("key Escape"));
        // Quitting ends the script, so the trailing show is never echoed.
        Assert.DoesNotContain("> show", run.After("key Escape"));
    }
}
