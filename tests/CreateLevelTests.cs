/*
 * Drives the level-designer panel through one failed check after another until a level passes.
 * Each submit types fields into the panel, runs CheckSubmit and shows the screen. Values typed
 * earlier stay in place, so each later submit only changes the fields it needs. The test then
 * compares the tip shown after each submit and the single POST written to www-posts.log.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class CreateLevelTests
{
    [Fact]
    public void EveryCheckTipsAndAValidLevelPostsItsTabLine()
    {
        // The caller writes the first "type CreateLevel/" prefix itself. Each ";" starts another
        // type command, so "a;b" types field a, then field b.
        string Submit(string typed) => typed.Replace(";", "\ntype CreateLevel/") + "\ncall CreateLevel CheckSubmit\nshow\n";
        // The fixes are applied in this order: character count, filled characters, main-word
        // count, duplicate main word, a character missing from the given ones, and a given
        // character left unused.
        var run = HostRun.Play("call Home ShowCreatLevelPanel\ntype CreateLevel/"
            + Submit("characterCount 9") + "type CreateLevel/" + Submit("characterCount 3;mainWordsCount 2;characters0 电;characters1 话")
            + "type CreateLevel/" + Submit("characters2 视;mainWordsCount 9")
            + "type CreateLevel/" + Submit("mainWordsCount 2;mainWords0 电话;mainWords1 电话")
            + "type CreateLevel/" + Submit("mainWords1 电脑")
            + "type CreateLevel/" + Submit("mainWords1 话电")
            + "type CreateLevel/" + Submit("mainWords1 电视;extraWordsCount 1;extraWords0 视话"),
            new Dictionary<string, object> { ["Chapter4"] = 5 });
        Assert.Contains("CreateLevel/tip/Text = 汉字个数错误", run.After("type CreateLevel/characterCount 9"));
        Assert.Contains("CreateLevel/tip/Text = 过关词语个数错误", run.After("type CreateLevel/mainWordsCount 9"));
        Assert.Contains("CreateLevel/tip/Text = 汉字还有没有没输入的哦～", run.After("type CreateLevel/characters1 话"));
        Assert.Contains("CreateLevel/tip/Text = 过关词语(电话)重复了哦～", run.After("type CreateLevel/mainWords1 电话"));
        Assert.Contains("CreateLevel/tip/Text = 通关词语(电脑)中的(脑)在给到的汉字中没有找到", run.After("type CreateLevel/mainWords1 电脑"));
        Assert.Contains("CreateLevel/tip/Text = 输入的汉字(视)在答案中没有用到～", run.After("type CreateLevel/mainWords1 话电"));
        // The last submit uses all three characters, so the level is sent and the panel closes
        // with a tip on Home.
        Assert.Contains("Home/Text_Tip = 您设计的关卡已经提交审", run.After("type CreateLevel/extraWords0 视话"));
        Assert.DoesNotContain("[CreateLevel]", run.After("type CreateLevel/extraWords0 视话"));
        // The info field joins the characters with ";", then a tab, the main words joined with
        // ";", another tab, and the extra word, ending with the log's blank line.
        Assert.Equal("POST http://word.example/api/word/levelContent\ninfo=电;话;视\t电话;电视\t视话\n\n",
            File.ReadAllText(Path.Combine(run.DataPath, "www-posts.log")));
    }
}
