/*
 * Checks the two rating flows. RateGame appears on the second Play and pays 600 gold after its
 * timers. RateUs after the chapter gift takes stars, written feedback and mail.
 */
using System.Collections.Generic;
using Xunit;

public class RatingTests
{
    [Fact]
    public void RateGameOnTheSecondBuildRatesAndPays600AfterItsTimers()
    {
        // Chapter3 at 5 with level 4_1 current, Play, Home and Play again bring up RateGame.
        var run = HostRun.Play("call Home Play\ncall Game OpenMenu\ncall Menu Home\ncall Home Play\nshow\ncall RateGame RateUS\nwait 2\nshow\n",
            new Dictionary<string, object> { ["Chapter3"] = 5, ["CurrentLevel"] = "4_1" });
        Assert.DoesNotContain("refused", run.Output);
        Assert.Contains("[RateGame]", run.After("show"));
        Assert.Contains("[log] TJSDKBase.RateGame taptap", run.Output);
        Assert.DoesNotContain("[RateGame]", run.After("wait 2"));
        // NeedCheck 1 is saved along with the 600 gold.
        Assert.Equal("600", run.Prefs["Gold"]);
        Assert.Equal("1", run.Prefs["NeedCheck"]);
    }

    [Fact]
    public void RateUsAfterTheChapterGiftTakesStarsFeedbackAndMail()
    {
        // Two stars lead to the feedback text. A second rating with four stars leads to the store
        // prompt and then mail.
        var run = HostRun.Play("call Home Play\ndrag 电 话\ndrag 电 视\ndrag 电 视 机\nwait 2\ncall Success OpenGift\ncall GoldReward Spin\nwait 6\n"
            + "call Success RateUs\ncall RateUs SelectStar 2\nget RateUs/Stars/Star2 isActiveAndEnabled\nget RateUs/Stars/Star3 isActiveAndEnabled\n"
            + "call RateUs Submit1\ntype RateUs/inputField 太难了\ncall RateUs SetRateInfo\ncall Success RateUs\ncall RateUs SelectStar 4\ncall RateUs Submit1\nshow\ncall RateUs CallMail\nshow\n",
            new Dictionary<string, object> { ["Chapter1"] = 5, ["CurrentLevel"] = "1_5" });
        Assert.DoesNotContain("[exception]", run.Output);
        // Selecting star 2 shows the stars up to it and hides star 3.
        Assert.Contains("Star2 isActiveAndEnabled = True", run.Output);
        Assert.Contains("Star3 isActiveAndEnabled = False", run.Output);
        // The typed feedback is sent as an event with info set to the text.
        Assert.Contains("[log] TJGsa.Event feedback info=太难了", run.Output);
        Assert.Contains("RateUs/rateText =  Give us a 5-star on store?", run.After("call RateUs SelectStar 4"));
        // CallMail starts a mailto send intent and closes the RateUs screen.
        Assert.Contains("[log] startActivity: action=android.intent.action.SENDTO data=mailto:", run.After("call RateUs CallMail"));
        Assert.DoesNotContain("[RateUs]", run.After("call RateUs CallMail"));
        Assert.Equal("1", run.Prefs["HasRate"]);
    }
}
