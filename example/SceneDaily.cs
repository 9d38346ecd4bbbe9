// The daily challenge of the main scene: the calendar's 49 cells, the game's score tips and the
// red tip on Home; and the found words list of the extra words screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void WireDaily(List<SceneCtrl> screens)
    {
        // 7 weekday heads and 42 days as siblings: a cell's sibling index is its place.
        var calendar = Child(Screen<DailyScene>(screens).transform, "Calendar").transform;
        for (int i = 0; i < 49; i++)
        {
            var cell = Child(calendar, "Date", typeof(Image)).AddComponent<CalendarDate>();
            cell.Content = Child(cell.transform, "Content", typeof(Text)).GetComponent<Text>();
            cell.Stars = new Transform[3];
            for (int s = 0; s < 3; s++)
            {
                var star = Child(cell.transform, "Star", typeof(Image));
                Child(star.transform, "Text", typeof(Text)).GetComponent<Text>().text = "★";
                star.SetActive(false);
                cell.Stars[s] = star.transform;
            }
        }

        // The points a word of each length gives, shown when a daily level starts.
        var game = Screen<GameScene>(screens);
        game.DailyTipObj = Child(game.transform, "DailyTipObj");
        game.DailyTipObj.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            var tip = Child(game.DailyTipObj.transform, "DailyScoreTip").AddComponent<DailyScoreTip>();
            tip.ID = i;
            Fill(tip);
        }

        // Home's red tip: today's daily levels are not all done.
        var home = Screen<HomeScene>(screens);
        home.RedTipObj = Label(home.transform, "RedTipObj", "!");

        // A found extra word in the list: a label with its text.
        var word = Child(Templates, "Word", typeof(Image));
        Child(word.transform, "Text", typeof(Text));
        Screen<ExtraWordsScene>(screens).wordPrefab = word;
        Screen<BonuswordsScene>(screens).wordPrefab = word;
    }
}
