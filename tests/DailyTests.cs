using System;
using System.Collections.Generic;
using Xunit;

public class DailyTests
{
    [Fact]
    public void ADailyLevelReachesItsTargetAndTodayGetsAStar()
    {
        var now = DateTime.Now;
        string today = "" + now.Year + now.Month + now.Day;
        var run = HostRun.Play(
            "call Home ToDailyScene\ncall Daily Play\nshow\ndrag 天 下\ndrag 太 平\ndrag 天 平\nwait 3\nshow\n" +
            "call Success Continue\ncall Game OpenMenu\ncall Menu Home\ncall Home ToDailyScene\nshow\n",
            new Dictionary<string, object>
            {
                ["Chapter8"] = 1, ["DailyHelp"] = 0, ["DailyLv1"] = 1, ["CheckDay"] = now.Day, ["NewDay"] = now.Day,
            });
        Assert.Contains("Game/Text_DailyScore = 0/45", run.Output);
        Assert.Contains("Game/Text_DailyScore = 45/45", run.After("drag 天 平"));
        Assert.Contains("[Success]", run.After("drag 天 平"));
        Assert.Equal("1", run.Prefs["DailyLv" + today]);
        Assert.Equal("1", run.Prefs["DailyStarNum" + today]);
        Assert.Matches(@"Daily/Calendar/Date\[\d+\]/Star/Text = ★", run.After("call Home ToDailyScene"));
    }
}
