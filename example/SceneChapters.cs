// The chapter list and the game menu of the main scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void WireChapters(List<SceneCtrl> screens)
    {
        var chapters = Screen<ChapterScene>(screens);
        chapters.LvCount = Enumerable.Repeat(5, 10).ToArray();

        // The loop list: a view of four chapter cells over its content.
        var list = Child(chapters.transform, "LSR_Chapter").AddComponent<LoopVerticalScrollRect>();
        ((RectTransform)list.transform).sizeDelta = new Vector2(900, 1200);
        list.content = (RectTransform)Child(list.transform, "content").transform;
        chapters.LSR_Chapter = list;

        // The level button that an open chapter lists, kept as a prefab under the holder.
        var level = Child(Templates, "Level", typeof(CanvasGroup)).AddComponent<Level>();
        Fill(level);

        // The chapter cell template, found by name under the list and pooled.
        var chapter = Child(list.transform, "Chapter", typeof(CanvasGroup), typeof(VerticalLayoutGroup)).AddComponent<Chapter>();
        chapter.gameObject.SetActive(false);
        ((RectTransform)chapter.transform).sizeDelta = new Vector2(900, 300);
        chapter.Pref_Level = level;
        Fill(chapter);
        chapters.Pref_Chapter = chapter;

        var menu = Screen<MenuScene>(screens);
        menu.dailyBtn = Child(menu.transform, "Btn_Daily", typeof(Image), typeof(Button)).GetComponent<Button>();
        menu.Btn_Daily = menu.dailyBtn.gameObject;
        menu.locked = Child(menu.Btn_Daily.transform, "locked", typeof(Image));
    }
}
