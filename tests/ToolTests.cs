/*
 * Runs the level generator with a filter file, the crossword placer on a crossing and a
 * non-crossing level, and the spline editor on three presses.
 */
using System.IO;
using Xunit;

public class ToolTests
{
    [Fact]
    public void LevelgenWritesAHeaderAndGroupKeyedRowsWithoutFilteredWords()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "words.txt"), "天下太平\t天下第一\t天下人\t平天下\t太平洋\t天下\t太平\t下人");
        // The CRLF ending has to be trimmed for 天下第一 to be filtered out.
        File.WriteAllText(Path.Combine(dir, "filter.txt"), "天下第一\r\n");
        var run = HostRun.Play("", null, "levelgen", Path.Combine(dir, "words.txt"), "--filter", Path.Combine(dir, "filter.txt"), "--count", "6");
        var lines = File.ReadAllLines(Path.Combine(run.DataPath, "CNLevel.txt"));
        // Only the four-character generator can succeed on these words: six rows in groups of five.
        Assert.Equal(7, lines.Length);
        Assert.Equal("key  letters answers", lines[0]);
        // Keys run group_index with five rows per group, so the sixth row is 2_1, and each row's
        // six letters are joined by semicolons.
        Assert.Matches(@"^1_1\t(.;){5}.\t.*天下太平", lines[1]);
        Assert.StartsWith("2_1\t", lines[6]);
        Assert.DoesNotContain("天下第一", run.Output);
    }

    [Fact]
    public void CrosswordPlacesCrossingWordsOnSharedLettersAndExportsOnlyLevelsThatCross()
    {
        var run = HostRun.Play("", null, "crossword", "1/天下人平/天下人1平天下2", "2/山水日月/山水1日月2");
        // 平天下 runs down through the 天 of 天下人, while level 2's words share no character.
        Assert.Contains("level 1:\n平\n天下人\n下\n", run.Output);
        Assert.Contains("level 2: does not cross", run.Output);
        var xml = run.Output.Substring(run.Output.IndexOf("<objects>"));
        Assert.Contains("<level id=\"1\" letters=\"天;下;人;平\" answers=\"天下人;平天下\"", xml);
        Assert.DoesNotContain("山水", xml);
    }

    [Fact]
    public void SplineAddsAPointPerPressAndDragsTheNewest()
    {
        var run = HostRun.Play("", null, "spline", "540,960", "740,960;740,1160", "940,960");
        // With 200 pixels per two units, the drag moves the second point from (2,0) to (2,2).
        Assert.Contains("control points: (0.0, 0.0, 0.0) (2.0, 2.0, 0.0) (4.0, 0.0, 0.0)", run.Output);
        Assert.Matches(@"curve \(21 points\): \(0\.0, 0\.0, 0\.0\) .* \(2\.0, 2\.0, 0\.0\) .* \(4\.0, 0\.0, 0\.0\)\n", run.Output);
    }
}
