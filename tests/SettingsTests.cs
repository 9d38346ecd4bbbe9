/*
 * Turns the music, sound and notification switches off, then starts a fresh run from the saved
 * values to check that both sound channels come back muted.
 */
using System.Collections.Generic;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SwitchesAreSavedAndReappliedAfterARestart()
    {
        var first = HostRun.Play("call Home OpenSettings\ncall Settings MusicSwitch\ncall Settings SoundSwitch\ncall Settings NotificationSwitch\n");
        var prefs = new Dictionary<string, object>();
        // The notification switch saves under Notification, not NotificationSwitch.
        foreach (var key in new[] { "MusicSwitch", "SoundSwitch", "Notification" })
        {
            Assert.Equal("0", first.Prefs[key]);
            prefs[key] = 0;
        }
        var second = HostRun.Play("call Home OpenSettings\n", prefs);
        Assert.Contains("[sound] sound4 loop volume 0", second.Output);
        Assert.Contains("[sound] sound5 volume 0", second.After("call Home OpenSettings"));
    }
}
