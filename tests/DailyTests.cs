/*
 * Checks the daily challenge. One test solves today's level, sees the score reach its target and
 * gets a star on today's calendar cell. The other pages the calendar between two months whose
 * first days fall on different weekdays. It checks that a starred 1st shows in one month and is
 * blank in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DailyTests
{
    [Fact]
    public void ADailyLevelReachesItsTargetAndTodayGetsAStar()
    {
        var now = DateTime.Now;
        // Year, unpadded month and two-digit day are joined to form the suffix of the DailyLv and
        // DailyStarNum keys the game saves.
        string today = "" + now.Year + now.Month + now.Day.ToString("00");
        // The same day as a yyyyMMdd number is saved as CheckDay and NewDay. DailyHelp 0 keeps the
        // help page from opening first.
        int date = int.Parse(now.ToString("yyyyMMdd"));
        var run = HostRun.Play(
            "call Home ToDailyScene\ncall Daily Play\nshow\ndrag 天 下\ndrag 太 平\ndrag 天 平\nwait 3\nshow\n" +
            "call Success Continue\ncall Game OpenMenu\ncall Menu Home\ncall Home ToDailyScene\nshow\n",
            new Dictionary<string, object>
            {
                ["Chapter8"] = 1, ["DailyHelp"] = 0, ["DailyLv1"] = 1, ["CheckDay"] = date, ["NewDay"] = date,
            });
        Assert.Contains("Game/Text_DailyScore = 0/45", run.Output);
        // The three dragged words together bring the score from 0 to the target of 45.
        Assert.Contains("Game/Text_DailyScore = 45/45", run.After("drag 天 平"));
        Assert.Contains("[Success]", run.After("drag 天 平"));
        Assert.Equal("1", run.Prefs["DailyLv" + today]);
        Assert.Equal("1", run.Prefs["DailyStarNum" + today]);
        Assert.Matches(@"Daily/Calendar/Date\[\d+\]/Star/Text = ★", run.After("call Home ToDailyScene"));
    }

    [Fact]
    public void PagingToAMonthThatStartsLaterInTheWeekBlanksTheStarsOfTheMonthBefore()
    {
        // The cell of a month's 1st is its weekday + 7. Of two neighbouring months among the four
        // the calendar shows, the one starting earlier in the week gets a starred 1st and is shown
        // first; its cell is blank in the other.
        var now = DateTime.Now;
        // Gives the calendar cell of the 1st of the month `back` months ago. DayOfWeek runs from
        // Sunday 0 to Saturday 6, so the cells run from 7 to 13.
        int First(int back) => (int)new DateTime(now.AddMonths(-back).Year, now.AddMonths(-back).Month, 1).DayOfWeek + 7;
        // k picks the first of the three neighbouring pairs among months 0 to 3 back whose 1sts
        // fall on different weekdays.
        int k = Enumerable.Range(0, 3).First(i => First(i) != First(i + 1));
        // left is true when the older month starts later in the week. In that case the newer month
        // k is starred, and paging left reaches the older one.
        bool left = First(k + 1) > First(k);
        int shown = left ? k : k + 1;
        var starred = now.AddMonths(-shown);
        string star = "get Daily/Calendar/Date[" + First(shown) + "]/Star activeSelf";
        // The script pages left `shown` times, reads the star and pages once toward the other
        // month of the pair. It then reads the same cell again.
        var run = HostRun.Play("call Home ToDailyScene\n" + string.Concat(Enumerable.Repeat("call Daily LeftArrow\n", shown))
            + star + "\ncall Daily " + (left ? "LeftArrow" : "RightArrow") + "\n" + star + "\n",
            new Dictionary<string, object> { ["Chapter8"] = 1, ["DailyHelp"] = 0, ["DailyStarNum" + starred.Year + starred.Month + "01"] = 1 });
        Assert.Contains("activeSelf = True", run.Of(star));
        // Of(star, star) reads the output after the second get, once the page has moved.
        Assert.Contains("activeSelf = False", run.Of(star, star));
    }
}
