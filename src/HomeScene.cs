/*
 * Drives the home screen. Awake sets the static instance, initializes game data, starts the gift
 * animation, picks one promo object by distribution channel and ends an expired theme trial. A
 * timed reward box is claimable at fixed times of day: the next claim time is kept in openBox and
 * persisted as ticks under "efftime". Each frame refreshes its countdown label and animation. The
 * remaining methods are button handlers that open or switch scenes, plus a fading tip used for
 * refusals.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class HomeScene : SceneCtrl
{
    /// <summary>
    /// 本类的唯一实例
    /// </summary>
    public static HomeScene instance;
    /// <summary>
    /// 灯光
    /// </summary>
    public Transform Tran_Light;
    /// <summary>
    /// 礼包按钮
    /// </summary>
    public GameObject Btn_Package;
    /// <summary>
    /// 红色提示按钮
    /// </summary>
    public GameObject RedTipObj;

    public Text timeText;

    public Button boxegg;

    public CanvasGroup gameBtns;
    public GameObject loading;

    public GameManager GameManager;

    public Text result;

    public Button dailyBtn;

    public GameObject lockText;

    public GameObject themeBtn;
    public GameObject themeBuyTip;

    public GameObject createBtn;

    public GameObject QQText;


    public GameObject zjyxzsjsll;//展示游戏走这个

    public GameObject zsjsll;//展示搜集啦走这儿

    public GameObject ccds;

    public RotateSelf[] rotateSelfs;

    public GameObject sale;
    public GameObject notSale;

    /// <summary>
    /// 打开箱子的时间
    /// </summary>
    private DateTime openBox;

    public GameObject Tran_Tip;
    public Text Text_Tip;
    void Awake()
    {
        instance = this;
        //游戏信息初始化
        GameManager.InitGameData();
        SetGiftState(true);

        // All three promo objects are hidden first so that exactly one is turned on by the switch
        // below; any channel not listed falls to the default branch.
        zjyxzsjsll.SetActive(false);
        zsjsll.SetActive(false);
        ccds.SetActive(false);

           switch (TJApp.channel)
        {
            case "taptap":
                zsjsll.SetActive(true);
                break;
            case "haoyou":
                zsjsll.SetActive(true);
                break;
            case "baidu":
                zsjsll.SetActive(true);
                break;
            case "oppo":
                zsjsll.SetActive(true);
                break;
            case "vivo":
                zjyxzsjsll.SetActive(true);
                break;
            case "lenovo":
                zsjsll.SetActive(true);
                break;
            case "meizu":
                zsjsll.SetActive(true);
                break;
            case "xiaomi":
                zsjsll.SetActive(true);
                break;
            case "qihoo":
                zsjsll.SetActive(true);
                break;
            case "wandoujia":
                zsjsll.SetActive(true);
                break;
            case "jiuyou":
                zsjsll.SetActive(true);
                break;
            case "4399":
                zjyxzsjsll.SetActive(true);
                break;
            case "huawei":
                ccds.SetActive(true);
                break;
            default:
                zjyxzsjsll.SetActive(true);
                break;
        }

        // TryTime holds the trial start as DateTime ticks, and the check runs only while
        // ChapterPay1 is 1. Once 3 days have passed, the theme reverts to the ID saved under
        // beforeChapter, the flag returns to 0 and the expiry scene opens.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("TryTime")) && PlayerPrefs.GetInt("ChapterPay1") == 1)
        {
            var st = PlayerPrefs.GetString("TryTime");
            var ttt = new DateTime(long.Parse(st));
            var span = DateTime.Now - ttt;
            if (span.TotalDays >= 3) //免费试玩期3天，过期强迫购买
            {
                GameManager.ThemeID = PlayerPrefs.GetInt("beforeChapter");
                PlayerPrefs.SetInt("ChapterPay1", 0);
                SceneManager.instance.OpenScene(SceneManager.SceneName.TryOutOfDate);
            }
        }


        Debug.Log("======reg ClickCallback=======");
        // QQText is set only after the configuration data has arrived, and follows TJCfg.adOpen.
        TJCfg.WaitForData(() =>
        {
            if (TJCfg.adOpen)
            {
                QQText.SetActive(true);
            }
            else
            {
                QQText.SetActive(false);

            }
        });

    }

    /// <summary>
    /// Turns the rotating elements and the looping 1.2× pulse of the sale badge on or off, swapping
    /// in notSale when closed.
    /// </summary>
    void SetGiftState(bool isopen)
    {
        if (isopen)
        {
            for (int i = 0; i < rotateSelfs.Length; i++)
            {
                rotateSelfs[i].enabled = true;
            }
            sale.gameObject.SetActive(true);
            notSale.gameObject.SetActive(false);
            sale.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            for (int i = 0; i < rotateSelfs.Length; i++)
            {
                rotateSelfs[i].enabled = false;
            }
            sale.gameObject.SetActive(false);
            notSale.gameObject.SetActive(true);
        }
    }

    void Start()
    {
        //播放音乐
        AudioManager.PlayMusic((int)AudioName.BackGround);
    }

    void OnEnable()
    {
        // CheckEggs must run before SetBoxState, so the countdown reads a loaded openBox.
        CheckEggs();

        SetBoxState();
        Tran_Tip.GetComponent<CanvasGroup>().DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
        Btn_Package.SetActive(GameManager.Bo_ShowPackage);
        createBtn.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Chapter8", 0) >= 1)
        {
            // The daily key is "DailyLv" plus the year, the unpadded month and a two-digit day.
            // The red tip shows while today's count is 4 or less, and only once Chapter8 is at
            // least 1.
            RedTipObj.SetActive(PlayerPrefs.GetInt("DailyLv" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString("00"), 0) <= 4);
        }
        else
        {
            RedTipObj.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Chapter8", 0) < 1)
        {
            lockText.SetActive(true);
        }
        else
        {
            lockText.SetActive(false);
        }

        // GetInt defaults to 0, so the buy tip also shows when ChapterPay1 was never stored. It
        // shows as well while a trial start exists.
        if (PlayerPrefs.GetInt("ChapterPay1") == 0)
        {
            themeBuyTip.SetActive(true);
        }
        else if (PlayerPrefs.HasKey("TryTime"))
        {
            themeBuyTip.SetActive(true);
        }
        else
        {
            themeBuyTip.SetActive(false);
        }
    }
    //最终奖励宝箱
    void Update()
    {
        //时间盒动画
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
        if (gameObject.activeInHierarchy)
        {
            SetBoxState();
        }
    }
    /// <summary>
    /// Shows "领取!" with the claimable animation once openBox has passed. Otherwise it shows the
    /// time left through TimeFormat.
    /// </summary>
    public void SetBoxState()
    {
        if (DateTime.Now > openBox)
        {
            timeText.text = "领取!";
            if (!boxegg.interactable)
            {
            }
            boxegg.GetComponent<Animator>().Play("eggCanGet");
        }
        else
        {
            timeText.text = TimeFormat((long)(openBox - DateTime.Now).TotalSeconds);
            if (boxegg.interactable)
            {
            }

            boxegg.GetComponent<Animator>().Play("eggAni");
        }
    }
    /// <summary>
    /// 进入章节界面
    /// </summary>
    public void Play()
    {
        AudioManager.PlaySound((int)AudioName.Click, false);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () =>
        {
            GameScene.instance.Build(GameScene.CurrentLevel);
        });
        DailyScene.Bo_DailyChallenge = false;
    }

    /// <summary>
    /// 进入每日挑战界面
    /// </summary>
    public void ToDailyScene()
    {
        // lockText is active while Chapter8 is below 1, so that same condition also blocks entry.
        if (lockText.activeSelf)
        {
            ShowTip("UNLOCK AT LEVEL 36");
            return;
        }
        AudioManager.PlaySound((int)AudioName.Click, false);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily, null);
    }
    /// <summary>
    /// 商店界面按钮点击事件
    /// </summary>
    public void OpenShop()
    {
        AudioManager.PlaySound((int)AudioName.Click1, false);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
    }
    /// <summary>
    /// 设置界面按钮点击事件
    /// </summary>
    public void OpenSettings()
    {
        AudioManager.PlaySound((int)AudioName.Click1, false);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Settings);
    }
    /// <summary>
    /// 打开礼包界面
    /// </summary>
    public void OpenPackage()
    {
        AudioManager.PlaySound((int)AudioName.Click1, false);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Package);
    }
    /// <summary>
    /// 检查箱子
    /// </summary>
    public void CheckEggs()
    {
        // On first run no time is stored, so the next slot is computed and saved right away. Later
        // runs parse the saved ticks.
        var st = PlayerPrefs.GetString("efftime", string.Empty);
        if (string.IsNullOrEmpty(st))
        {
            openBox = CheckNectTime();
            PlayerPrefs.SetString("efftime", openBox.Ticks.ToString());
        }
        else
        {
            openBox = new DateTime(long.Parse(st));
        }
    }
    /// <summary>
    /// 点击开启箱子
    /// </summary>
    public void OpenBox()
    {
        // A successful claim opens the reward panel and moves openBox to the next slot. This
        // allows one claim per slot.
        if (DateTime.Now > openBox)
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
            openBox = CheckNectTime();
            PlayerPrefs.SetString("efftime", openBox.Ticks.ToString());
        }
        else
        {
            ShowTip("礼包还没有准备好哦～");
        }
    }
    /// <summary>
    /// 检查下一个奖励时间
    /// </summary>
    /// <returns></returns>
    public DateTime CheckNectTime()
    {
        // Returns the first of today 12:00, today 18:00 and tomorrow 12:00 that is still ahead. At
        // 13:30 it gives 18:00; at 19:00 it gives 12:00 the next day.
        DateTime _checkType1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0);
        if (DateTime.Now < _checkType1)
        {
            return _checkType1;
        }
        else
        {
            DateTime _checkType2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 18, 0, 0);
            if (DateTime.Now < _checkType2)
            {
                return _checkType2;
            }
            else
            {
                DateTime _tomorrow = DateTime.Now.AddDays(1);
                return new DateTime(_tomorrow.Year, _tomorrow.Month, _tomorrow.Day, 12, 0, 0);
            }
        }
    }
    /// <summary>
    /// 时间格式-秒数转换成00：00：00
    /// </summary>
    /// <param name="sceond"></param>
    /// <returns></returns>
    public static string TimeFormat(long sceond)
    {
        // Adds the seconds to DateTime's minimum value and reads the clock fields. 3725 s gives
        // 01:02:05, and 125 s drops the hour to give 02:05. Whole days would be lost, but the
        // longest gap between slots is 18 hours.
        DateTime _dateTime = new DateTime();
        _dateTime = _dateTime.AddSeconds(sceond);
        if (_dateTime.Hour == 0)
        {
            return StringBuilder(_dateTime.Minute.ToString("00"), ":", _dateTime.Second.ToString("00"));
        }
        else
        {
            return StringBuilder( _dateTime.Hour.ToString("00"), ":", _dateTime.Minute.ToString("00"), ":", _dateTime.Second.ToString("00"));
        }
    }

    /// <summary>
    /// 辅助拼接字符串
    /// </summary>
    private static StringBuilder mstrbuilder = new StringBuilder();
    /// <summary>
    /// Reuses one static builder, which each call clears first. Null or empty args give an empty
    /// string.
    /// </summary>
    public static string StringBuilder(params object[] args)
    {
        mstrbuilder.Remove(0, mstrbuilder.Length);
        if (args != null)
        {
            int _len = args.Length;
            for (int i = 0; i < _len; i++)
            {
                mstrbuilder.Append(args[i]);
            }
        }
        return mstrbuilder.ToString();
    }

    public void Go()
    {
        SceneManager.instance.OpenScene(SceneManager.SceneName.ThemeBuyTip);
    }

    public void ShowTip(string _str)
    {
        // Killing the group's tweens also cancels a pending fade-out, so a new tip starts cleanly.
        // It fades in over 0.5 s, holds 0.8 s and fades out over 0.5 s.
        Tran_Tip.GetComponent<CanvasGroup>().DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
        Text_Tip.text = _str;
        Tran_Tip.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() =>
        {
            Tran_Tip.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetDelay(0.8f);
        });
    }
    public void ShowCreatLevelPanel()
    {
        // Level creation stays refused while the stored Chapter4 value is below 5.
        if (PlayerPrefs.GetInt("Chapter4", 0) < 5)
        {
            ShowTip("第25关以后才可以自己创建关卡哦～");
            return;
        }
        SceneManager.instance.OpenScene(SceneManager.SceneName.CreateLevel);

    }
}
