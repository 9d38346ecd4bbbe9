/*
 * Opens and closes UI screens, each a child of MainCanvas named after its SceneName, and keeps the
 * open ones as a stack in SceneList whose last item is CurrentScene. OpenScene pushes a screen,
 * orders it above the earlier ones and blocks input briefly. ChangeTo plays a transition, closes
 * everything and opens one screen. Scenes is indexed by the enum value, so the enum order, the
 * child names and the array slots must all agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
    public enum SceneName
    {
        Game,
        Home,
        Daily,

        Success,
        Menu,

        Chapter,
        Shop,

        Settings,
        Theme,

        ExtraWords,
        GoldReward,
        Package,
        Explanation,

        FreeGoldTip,
        FreeTipTip,
        ThemeTip,
        DailyTip,

        TryOutOfDate,

        RateUs,
        Bonuswords,
        ClickGoldTip,
        ThemeBuyTip,
        ThemeBuyTipNoSale,
        ThemeWatchTip,

        CreateLevel,
        FreeReedem,
        RateGame,
        /// <summary>
        /// The last value, used as the count of screens; new screens go before it.
        /// </summary>
        none
    }

    public static SceneManager instance;
    public static List<SceneName> SceneList = new List<SceneName>();

    /// <summary> 当前界面 </summary>
    public static SceneName CurrentScene
    {
        get
        {
            if (SceneList.Count == 0)
            {
                return SceneName.none;
            }
            else
            {
                return SceneList[SceneList.Count - 1];
            }
        }
    }

    /// <summary> 上一个界面 </summary>
    public static SceneName LastScene
    {
        get
        {
            if (SceneList.Count <= 1)
            {
                return SceneName.none;
            }
            else
            {
                return SceneList[SceneList.Count - 2];
            }
        }
    }

    public Animation ChangeAnim;
    public Transform MainCanvas;

    [HideInInspector]
    public SceneCtrl[] Scenes;

    private GameObject ForbidClickObj;
    private void Awake()
    {
        instance = this;
        Scenes = new SceneCtrl[(int)SceneName.none];
        for (int i = 0; i < (int)SceneName.none; i++)
        {
            // Finds the child by its exact enum name. A missing child makes this throw, so every
            // screen needs a matching child.
            Scenes[i] = MainCanvas.Find(((SceneName)i).ToString()).GetComponent<SceneCtrl>();
        }

        ForbidClickObj = new GameObject();
        ForbidClickObj.name = "ForbidClick";
        // A fully transparent image that still catches raycasts. It is placed as the last sibling
        // so that it lies over every screen.
        ForbidClickObj.AddComponent<Image>().color = Color.white * 0;
        ForbidClickObj.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height) / 100f;
        ForbidClickObj.transform.SetParent(MainCanvas);
        ForbidClickObj.transform.SetAsLastSibling();
        DateSetting.SetLocalPositionZ(ForbidClickObj.transform, -9.5f);
        ForbidClickObj.SetActive(false);
    }

    /// <summary>
    /// 切换的时候的界面滑动动画
    /// </summary>
    public void ChangeTo(SceneName scenename, Action _action = null)
    {
        StartCoroutine(IE_ChangeScene(scenename, _action));
    }

    public static SceneManager.SceneName NextScene;
    /// <summary> 最后一个切换的界面 </summary>
    public static SceneManager.SceneName LastChangeScene;
    private IEnumerator IE_ChangeScene(SceneName scenename, Action _action = null)
    {
        ChangeAnim.Play();
        yield return new WaitForSeconds(0.5f);
        // Recorded before CloseAll empties SceneList, so it holds the screen that was shown before
        // the change.
        LastChangeScene = CurrentScene;
        CloseAll();
        OpenScene(scenename);
        if (_action != null)
        {
            _action();
        }
        // Waits 0.5 s before the swap and 0.33 s after it, so the sound plays 0.83 s after
        // ChangeTo is called.
        yield return new WaitForSeconds(0.33f);
        AudioManager.PlaySound(13);
    }
    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="scenename"></param>
    public void OpenScene(SceneName scenename)
    {
        // The screen is pushed even if it is already open, so the same screen can appear twice in
        // SceneList.
        SceneList.Add(scenename);
        // Each new screen sits 2 units further forward: the first at z 0, the second at -2 and the
        // third at -4.
        DateSetting.SetPositionZ(Scenes[(int)scenename].transform, -SceneList.Count * 2 + 2);
        // The second-to-last index keeps the last child, the click blocker, above the screen.
        Scenes[(int)scenename].transform.SetSiblingIndex(MainCanvas.childCount - 2);
        StartCoroutine(CantClick(0.2f));
        Scenes[(int)scenename].OpenScene();
    }

    /// <summary>
    /// Overlapping calls share one blocker, so the earliest call to finish turns clicks back on.
    /// </summary>
    private IEnumerator CantClick(float t)
    {
        ForbidClick(true);
        yield return new WaitForSeconds(t);
        ForbidClick(false);
    }

    public void ForbidClick(bool isforbid)
    {
        ForbidClickObj.SetActive(isforbid);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="scenename"></param>
    public void CloseScene(SceneName scenename)
    {
        if (!SceneList.Contains(scenename)) return;
        Scenes[(int)scenename].CloseScene();
        // List.Remove drops only the first occurrence of the name.
        SceneList.Remove(scenename);
    }

    /// <summary>
    /// 关闭所有界面
    /// </summary>
    public void CloseAll()
    {
        foreach (SceneName scenename in SceneList)
        {
            // Closes every entry in stack order, duplicates included, before emptying the list.
            Scenes[(int)scenename].CloseScene();
        }
        SceneList.Clear();
    }
}
