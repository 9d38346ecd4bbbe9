/*
 * Renders one chapter row and its expandable list of level buttons. Set stores a 1-based chapter
 * ID and styles the row against ChapterScene.CurrentChapter: earlier chapters read as done, the
 * current one shows saved progress, and later ones are half transparent. BuildLevel toggles
 * expansion through the shared ChapterScene.ShowChapter and lastChapter, so opening one chapter
 * collapses the one opened before it. Coroutines add or remove Level children one per frame while
 * switching the layout group's childControlWidth.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class Chapter : MonoBehaviour
{
    int ID;

    public Text Title;
    public Text LvProgress;

    public Image Img_Red;

    public Level Pref_Level;
    List<Level> List_Level = new List<Level>();

    private void OnDisable()
    {

    }
    public void Set(int _id)
    {
        ID = _id;

        Check();
    }

    private void Check()
    {
        // The title embeds the chapter number between fixed text.
        Title.text = "第 " + ID + " 章";
        if (ID < ChapterScene.CurrentChapter)
        {
            GetComponent<CanvasGroup>().alpha = 1f;
            LvProgress.text = "完成";
            Img_Red.color = Color.white;
        }
        else if (ID == ChapterScene.CurrentChapter)
        {
            GetComponent<CanvasGroup>().alpha = 1f;
            // LvCount is indexed by ID - 1, so IDs start at 1. Example: a saved "Chapter2" value
            // of 5 with 12 levels shows "5/12".
            LvProgress.text = PlayerPrefs.GetInt("Chapter" + ID, 0).ToString() + "/" + ChapterScene.instance.LvCount[ID - 1];
            Img_Red.color = new Color32(200, 200, 200, 255);
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 0.5f;
            LvProgress.text = "-/-";
            Img_Red.color = new Color32(200, 200, 200, 255);
        }
    }

    public void BuildLevel()
    {
        // Alpha 0.5 marks a locked chapter, and taps on it are ignored.
        if (GetComponent<CanvasGroup>().alpha < 1)
            return;
        if (ChapterScene.ShowChapter != ID)
        {
            // The previously open chapter collapses before this one becomes the shared open
            // chapter.
            if (ChapterScene.lastChapter != null)
                ChapterScene.lastChapter.RecoveryChapter();
            ChapterScene.lastChapter = this;

            ChapterScene.ShowChapter = ID;
            OpenChapter();
        }
        else
        {
            // Tapping the open chapter again collapses it. ShowChapter 0 means no chapter is open.
            ChapterScene.lastChapter = null;
            ChapterScene.ShowChapter = 0;
            RecoveryChapter();
        }
    }

    public void OpenChapter()
    {
        StartCoroutine("IEShowLevel");
    }
    public void RecoveryChapter()
    {
        StartCoroutine("IERecoveryLevel");
    }

    IEnumerator IEShowLevel()
    {
      
        // Builds one Level per level in this chapter, with level numbers from 1, and yields after
        // each so creation spreads over frames.
        for (int i = 1; i <= ChapterScene.instance.LvCount[ID - 1]; i++)
        {
            Level _c = Instantiate(Pref_Level, new Vector3(20, 20, 0), Quaternion.identity);
            _c.transform.SetParent(transform);
            _c.transform.localScale = Vector3.one;
            _c.Set(ID, i);
            List_Level.Add(_c);

            yield return 2;
        }
        GetComponent<VerticalLayoutGroup>().childControlWidth = true;
    }
    IEnumerator IERecoveryLevel()
    {
        // Stopping a still-running build by name keeps it from adding levels while they are being
        // removed.
        StopCoroutine("IEShowLevel");
        GetComponent<VerticalLayoutGroup>().childControlWidth = true;

        // Levels are removed from the end, one per frame.
        while (List_Level.Count > 0)
        {
            Level _l = List_Level[List_Level.Count - 1];
            List_Level.Remove(_l);
            Destroy(_l.gameObject);
            yield return 2;
        }

        GetComponent<VerticalLayoutGroup>().childControlWidth = false;
    }

    /// <summary>
    /// Destroys every level in the same frame and skips entries that are already destroyed.
    /// </summary>
    public void RecoveryLevelImmediately()
    {
        if (List_Level == null || List_Level.Count == 0)
            return;
        for (int i = 0; i < List_Level.Count; i++)
        {
            if (List_Level[i] != null)
                Destroy(List_Level[i].gameObject);
        }
        List_Level.Clear();
    }
}
