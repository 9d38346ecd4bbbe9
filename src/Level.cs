/*
 * A level button. Set stores the chapter and level ids, then shows a title and one of three states
 * based on the progress saved under "Chapter" plus the chapter id. Play switches to the game scene
 * and builds the level named chapter_level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    private int ChapterID;
    private int LvID;
    public Text Title;
    public GameObject FinishObj;
    public Image Img_Btn;
    public Sprite BtnSP;

    void OnDisable()
    {
        // Destroys itself whenever it is disabled, so a hidden list leaves no buttons behind.
        Destroy(gameObject);
    }

    public void Set(int _chapterid, int _lvid)
    {
        ChapterID = _chapterid;
        LvID = _lvid;
        Check();
    }

    private void Check()
    {
        // Five levels per chapter: chapter 3, level 2 is titled level 12.
        Title.text = "第 " + ((ChapterID - 1) * 5 + LvID) + " 关";
        // Levels below the saved value are finished, the level equal to it is playable, and higher
        // ones are dimmed with no button.
        if (LvID < PlayerPrefs.GetInt("Chapter" + ChapterID, 0))//通关完成
        {
            FinishObj.SetActive(true);
            Img_Btn.overrideSprite = null;
            Img_Btn.gameObject.SetActive(true);
        }
        else if(LvID == PlayerPrefs.GetInt("Chapter" + ChapterID, 0)) //可以通关
        {
            FinishObj.SetActive(false);
            Img_Btn.overrideSprite = BtnSP;
            Img_Btn.gameObject.SetActive(true);
        }
        else //通关未开放
        {
            GetComponent<CanvasGroup>().alpha = 0.5f;
            FinishObj.SetActive(false);
            Img_Btn.gameObject.SetActive(false);
        }
    }

    public void Play()
    {
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () =>
        {
            GameScene.instance.Build(ChapterID + "_" + LvID);
        });
    }
}
