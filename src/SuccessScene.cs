/*
 * Runs after a level is cleared. For a chapter level, it records progress in the PlayerPrefs key
 * "Chapter" + chapter number, which holds the next level to play. It then sets
 * GameScene.CurrentLevel to the following level, and on a chapter's last level shows the gift. The
 * gift opens the GoldReward scene, whose gold AddGold animates into the counter. Continue ignores
 * taps while the gift is showing, then rebuilds the game scene for the next level or the next
 * daily game.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 过关界面：保存进度，章节最后一关显示礼物，点击空白处继续下一关。
/// </summary>
public class SuccessScene : SceneCtrl
{
    public static SuccessScene instance;
    /// <summary>
    /// 章节礼物，点击打开转盘
    /// </summary>
    public GameObject GiftObj;
    public Text Text_ChapterReward;
    public Text Text_Tip;
    public Text Text_Gold;
    /// <summary>
    /// 评价按钮，领取礼物后出现
    /// </summary>
    public GameObject rateUS;
    /// <summary>
    /// 评价界面填写的建议
    /// </summary>
    public string info;

    void Awake()
    {
        instance = this;
    }

    public override void OpenScene()
    {
        base.OpenScene();
        rateUS.SetActive(false);
        GiftObj.SetActive(false);
        Text_ChapterReward.text = string.Empty;
        Text_Gold.text = GameManager.Gold.ToString();
        Text_Tip.text = "点击空白处继续";
        // A daily challenge only counts its level. It saves no chapter progress and shows no gift.
        if (DailyScene.Bo_DailyChallenge)
        {
            DailyScene.DailyLv += 1;
            return;
        }

        // BuildLvid is "chapter_level", both starting at 1, so LvCount is indexed by chapter - 1.
        // For example, "2_10" with LvCount[1] = 10 makes _last true.
        string[] _ids = GameScene.BuildLvid.Split('_');
        int _c = int.Parse(_ids[0]);
        int _l = int.Parse(_ids[1]);
        bool _last = _l >= ChapterScene.instance.LvCount[_c - 1];
        // Progress moves only when the cleared level is the stored next one. With Chapter2 = 5,
        // clearing 2_5 stores 6, while replaying 2_3 changes nothing.
        if (_l == PlayerPrefs.GetInt("Chapter" + _c, 0))
        {
            PlayerPrefs.SetInt("Chapter" + _c, _l + 1);
            if (_last && _c == ChapterScene.CurrentChapter)
            {
                ChapterScene.CurrentChapter = _c + 1;
                PlayerPrefs.SetInt("Chapter" + (_c + 1), 1);
            }
        }
        // After the last level of the last chapter, CurrentLevel is left unchanged.
        if (!_last)
        {
            GameScene.CurrentLevel = _c + "_" + (_l + 1);
        }
        else if (_c < ChapterScene.instance.LvCount.Length)
        {
            GameScene.CurrentLevel = (_c + 1) + "_1";
        }
        if (_last)
        {
            GiftObj.SetActive(true);
            Text_Tip.text = "点击礼物领取章节奖励";
        }
    }

    /// <summary>
    /// 点击礼物：打开转盘
    /// </summary>
    public void OpenGift()
    {
        AudioManager.PlaySound(0);
        SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
    }

    /// <summary>
    /// 转盘的金币加到界面上的金币数
    /// </summary>
    public void AddGold(int _gold)
    {
        // GameManager.Gold already includes _gold, so the counter runs from the old total up to
        // the new one. With Gold 150 and _gold 50, it counts 100 to 150 over 0.5 s.
        int _show = GameManager.Gold - _gold;
        DOTween.To(() => _show, x =>
        {
            _show = x;
            Text_Gold.text = x.ToString();
        }, GameManager.Gold, 0.5f);
    }

    public void RateUs()
    {
        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.RateUs);
    }

    /// <summary>
    /// 评价界面关闭时发送填写的建议
    /// </summary>
    public void Send()
    {
        // Nothing is sent for an empty suggestion. The suggestion is cleared after sending, so it
        // is sent once.
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        TJGsa.Param param = new TJGsa.Param();
        param.id = "feedback";
        param.dic.Add("info", info);
        TJGsa.Event(param);
        info = string.Empty;
    }

    /// <summary>
    /// 点击空白处继续：下一关，每日挑战五关完成后回到日历
    /// </summary>
    public void Continue()
    {
        if (GiftObj.activeSelf)
        {
            return;
        }
        AudioManager.PlaySound(0);
        // The daily challenge returns to the calendar once DailyLv, raised in OpenScene, reaches
        // 5.
        if (DailyScene.Bo_DailyChallenge && DailyScene.DailyLv >= 5)
        {
            SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily);
            return;
        }
        // The level is built in the callback, so it is built only after the change to the game
        // scene.
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () =>
        {
            if (DailyScene.Bo_DailyChallenge)
            {
                DailyScene.instance.BuildDailyGame();
            }
            else
            {
                GameScene.instance.Build(GameScene.CurrentLevel);
            }
        });
    }
}
