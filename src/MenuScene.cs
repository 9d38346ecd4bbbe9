/*
 * Pause-style menu popup. OpenScene pops the board in and enables the daily button only once
 * Chapter8 is at least 1. OnEnable hides the chapter button during a daily challenge. The handlers
 * close the menu or switch scenes through the scene manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class MenuScene : SceneCtrl
{
    /// <summary>
    /// 开启章节按钮
    /// </summary>
    public GameObject Btn_Chapter;
    /// <summary>
    /// 开启每日挑战按钮
    /// </summary>
    public GameObject Btn_Daily;
    /// <summary>
    /// 推荐按钮
    /// </summary>
    public GameObject RecommendObj;
    
    /// <summary>
    /// 弹窗的板块
    /// </summary>
    public Transform Tran_Board;

    public Button dailyBtn;

    public GameObject locked;

    public override void OpenScene()
    {
        // Tweens on the canvas group are killed first, so a close fade still in progress cannot
        // deactivate the reopened menu.
        Tran_Board.localScale = Vector3.zero;
        //用于清除所有以target为目标的补间，也可设置为仅用于清除特定属性或者特定补间：
        CG.DOKill(false);
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetEase(Ease.OutBack).SetUpdate(true);

        if (PlayerPrefs.GetInt("Chapter8", 0) < 1)
        {
            locked.gameObject.SetActive(true);
            dailyBtn.interactable = false;
        }
        else
        {
            locked.gameObject.SetActive(false);
            dailyBtn.interactable = true;
        }
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetUpdate(true);

        // Deactivation waits for the 0.2 s fade to finish.
        CG.DOFade(0, 0.2f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// 界面使能的时候自动执行
    /// </summary>
    void OnEnable()
    {
        Btn_Chapter.SetActive(!DailyScene.Bo_DailyChallenge);
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void Close()
    {
        AudioManager.PlaySound((int)AudioName.Close, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
    }
    /// <summary>
    /// 点击恢复按钮
    /// </summary>
    public void Resume()
    {
        AudioManager.PlaySound((int)AudioName.Click, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
    }
    /// <summary>
    /// 点击主界面按钮
    /// </summary>
    public void Home()
    {
        AudioManager.PlaySound((int)AudioName.Click, false);
        // A shown banner is removed before leaving. The flag is cleared, then the removal callback
        // runs if one is registered, and then the ad call follows.
        if (ThemeCtrlWithBanner.bannerState)
        {
            ThemeCtrlWithBanner.bannerState = false;
            if (ThemeCtrlWithBanner.BannerDidRemoveCallback != null) { ThemeCtrlWithBanner.BannerDidRemoveCallback(); }
            TJAds.RemoveBanner(new TJAds.Param());
        }
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Home, null);
    }
    /// <summary>
    /// 点击打开章节界面按钮
    /// </summary>
    public void OpenChapter()
    {
        AudioManager.PlaySound((int)AudioName.Click, false);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Chapter, null);
    }
    /// <summary>
    /// 点击转换到每日挑战界面按钮
    /// </summary>
    public void ChangeToDaily()
    {
        AudioManager.PlaySound((int)AudioName.Click, false);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily, null);
    }

    /// <summary>
    /// 点击打开主题界面按钮
    /// </summary>
    public void OpenTheme()
    {
        AudioManager.PlaySound((int)AudioName.Click, false);

        SceneManager.instance.OpenScene(SceneManager.SceneName.Theme);
    }

    /// <summary>
    /// 点击打开设置界面按钮
    /// </summary>
    public void OpenSettings()
    {
        AudioManager.PlaySound((int)AudioName.Click1, false);
        // The menu is closed before Settings opens, so the two popups do not stack.
        SceneManager.instance.CloseScene(SceneManager.SceneName.Menu);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Settings);
    }
}
