/*
 * Redeems three code families, repeats one and enters a bad code in a single run, then checks the
 * gold, both tips and the saved prefs.
 */
using Xunit;

public class RedeemTests
{
    [Fact]
    public void EachFamilyPaysOnceAndUsedOrWrongCodesTip()
    {
        string Redeem(string code) => "call Settings OpenRedeem\ntype FreeReedem/inputField " + code + "\ncall FreeReedem Watch\nshow\nwait 1\n";
        var run = HostRun.Play("call Home OpenSettings\n" + Redeem("AZSJSLL1") + Redeem("AZSJSLL2")
            + "type FreeReedem/inputField XYZ\ncall FreeReedem Watch\nshow\ncall FreeReedem Close\n" + Redeem("BZSJSLL2") + Redeem("CZSJSLL3"));
        Assert.Contains("gold = 240", run.After("call FreeReedem Watch"));
        // AZSJSLL2 is in the same family as AZSJSLL1, so it is refused.
        Assert.Contains("Home/Text_Tip = 同种类型的兑换码只能使用一次哦～", run.After("type FreeReedem/inputField AZSJSLL2"));
        Assert.Contains("Home/Text_Tip = 兑换码错误!!!", run.After("type FreeReedem/inputField XYZ"));
        // Three accepted codes leave 1080 gold, and the family flag key drops the trailing digit.
        Assert.Equal("1080", run.Prefs["Gold"]);
        Assert.Equal("1", run.Prefs["CZSJSLL"]);
    }
}
