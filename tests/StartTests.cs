using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchUnlocksChapterOneAndHomeShowsTheBoxCountdown()
    {
        var run = HostRun.Play("show\n");
        Assert.Equal("1", run.Prefs["Chapter1"]);
        Assert.Matches(@"Home/timeText = (\d\d:)?\d\d:\d\d", run.Output);
    }
}
