/*
 * Drives a recycled scrolling list of chapter cells, one for each entry in LvCount. Awake builds a
 * pool from the "Chapter" child of the loop scroll rect. It then gives LoopScrollManager three
 * callbacks: pop a cell from that pool, fill a cell with its 1-based chapter number, and reset a
 * cell and push it back. Each time the object is enabled, the list is refilled at the saved
 * chapter after a short wait.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChapterScene : SceneCtrl
{
    public static ChapterScene instance;
    public static System.Action Check;
    public ScrollRect SR_Chapter;
    public LoopScrollRect LSR_Chapter;

    [Header("关卡设置")]
    public int[] LvCount;
    public Chapter Pref_Chapter;

    public Transform ChapterGroup;


    public static int ShowChapter = 0;

    /// <summary>
    /// Only the length of LvCount is read here, so five entries give five chapter cells.
    /// </summary>
    public int ChapterCount { get { return LvCount.Length; } }

    /// <summary>
    /// The value is stored under the "Chapter" key and reads as 1 when nothing is saved, so
    /// chapters are 1-based.
    /// </summary>
    public static int CurrentChapter
    {
        get { return PlayerPrefs.GetInt("Chapter", 1); }
        set { PlayerPrefs.SetInt("Chapter", value); }
    }

    public static List<Chapter> List_Chapter = new List<Chapter>();
    public static Chapter lastChapter;

    private void Awake()
    {
        instance = this;
        // The pool has to exist before InitLoopPool, because the pop callback draws from it.
        PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.ImageRoot,LSR_Chapter.gameObject.FindChild("Chapter"));
        InitLoopPool();
    }

    private void OnEnable()
    {
        ShowChapter = 0;
        Debug.Log("ShowChapter:" + ShowChapter);
        StartCoroutine(IEBuildChapter());

    }
    int n = 0;
    #region 帮助方法

    void InitLoopPool()
    {
        LoopScrollManager.Start(LSR_Chapter, ChapterCount, (obj, index) =>
        {
            obj.transform.AttachTo(LSR_Chapter.content.transform);
            Chapter c = obj.GetComponent<Chapter>();
            // Cell indices start at 0 and chapters at 1, so cell 0 shows chapter 1.
            c.Set(index + 1);
        },
           (item, index) =>
           {
               // The cell is reset before it goes back to the pool, where the pop callback below
               // can hand it out again.
               item.GetComponent<Chapter>().RecoveryLevelImmediately();
               PoolManagerUtils.PushPrefab(PoolManagerUtils.PoolKey.ImageRoot, item.gameObject);
           },
               () =>
               {
                return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.ImageRoot);
               });
    }

    #endregion


    //创建章节
    IEnumerator IEBuildChapter()
    {
        // The refill waits half a second after enabling, then jumps to the saved chapter, whose
        // cell index is one less than its 1-based number.
        yield return new WaitForSeconds(0.5f);
        LSR_Chapter.RefillCells(CurrentChapter - 1);
    }

    public void Home()
    {
        AudioManager.PlaySound(0, false);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Home);
    }
    public void Back()
    {
        AudioManager.PlaySound(1, false);
        // The level build is given to ChangeTo as its callback rather than run here, and it uses
        // GameScene.CurrentLevel.
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () =>
        {
            GameScene.instance.Build(GameScene.CurrentLevel);          
        });


    }



}
