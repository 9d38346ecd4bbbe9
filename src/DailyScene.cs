/*
 * A daily-challenge calendar that shows one month, lets the player pick a day and play that day's
 * five levels, and tracks stars and medals. Progress is kept in PlayerPrefs under keys built from
 * the static CalendarYear, CalendarMonth and ChooseDay, so those must be set before DailyLv or
 * StarNum is read or written. CheckCalendarData sets the shown month, resets MonthStarCount and
 * invokes CheckCalendar without a null check, so that delegate has to be assigned before Start.
 * Medal brightness then follows MonthStarCount. Only today's date can be played, and the arrows
 * browse at most three months back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyScene : SceneCtrl
{
    /// <summary>
    /// Set to true by Play just before switching to the game scene.
    /// </summary>
    public static bool Bo_DailyChallenge;
    public static DailyScene instance = null;
    public DailyData DD;
    public Transform Tran_Choose;
    public Transform Tran_MedalTip;
    public Text Text_Month;
    public Text Text_MedalTip;
    public Image Img_LR;
    public Image Img_RR;
    public Image[] Img_Medals;
    /// <summary>
    /// none takes index 0 so that casting the 1-based DateTime.Month gives the right name.
    /// </summary>
    public enum Ab_Month
    {
        none,
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December,
    }
    /// <summary>
    /// Ordered like DayOfWeek, with Sunday as 0.
    /// </summary>
    public enum Ab_Week
    {
        Sun,
        Mon,
        Tue,
        Wed,
        Thu,
        Fri,
        Sat,
    }
    public static CalendarDate CD;
    public static int CalendarYear;
    public static int CalendarMonth;
    public static int ChooseDay;
    public static Action<int,int,int> CheckCalendar;
    public GameObject Btn_Play;
    public GameObject Btn_Solved;
    public Sprite Sp_Play;
    /// <summary>
    /// Stars earned on the chosen day; 0 if nothing was stored.
    /// </summary>
    public static int StarNum
    {
        set
        {
            // The key joins the parts with no separator and the day padded to two digits, so
            // 2024/1/11 gives "2024111" and 2024/11/1 gives "20241101".
            PlayerPrefs.SetInt("DailyStarNum" + CalendarYear.ToString() + CalendarMonth.ToString() + ChooseDay.ToString("00"), value);
        }
        get
        {
            return PlayerPrefs.GetInt("DailyStarNum" + CalendarYear.ToString() + CalendarMonth.ToString() + ChooseDay.ToString("00"), 0);
        }
    }
    /// <summary>
    /// Number of cleared levels for the chosen day, 0 to 5. The setter derives stars as (value+1)/2
    /// and adds only the gain to MonthStarCount: going from 2 (1 star) to 3 (2 stars) adds 1. A
    /// lower value lowers StarNum but leaves MonthStarCount as it was.
    /// </summary>
    public static int DailyLv
    {
        set
        {
            PlayerPrefs.SetInt("DailyLv" + CalendarYear.ToString() + CalendarMonth.ToString() + ChooseDay.ToString("00"), value);
            if ((value+1) / 2 > StarNum)
            {
                MonthStarCount += (value + 1) / 2 - StarNum;
            }
            // Written only after the comparison above, which needs the old StarNum.
            StarNum = (value + 1) / 2;
        }
        get
        {
            return PlayerPrefs.GetInt("DailyLv" + CalendarYear.ToString() + CalendarMonth.ToString() + ChooseDay.ToString("00"), 0);
        }
    }
    /// <summary>
    /// Score needed for the next level, rising from 45 to 120; 0 once all five levels are cleared.
    /// </summary>
    public static int DailyTargetScore
    {
        get
        {
            switch (DailyLv)
            {
                case 0: return 45;
                case 1: return 60;
                case 2: return 80;
                case 3: return 100;
                case 4: return 120;
                default: return 0;
            }
        }
    }
    public static int DailyScore;
    public static int MonthStarCount;
    public static DateTime CurrentDT;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        CheckCalendarData(DateTime.Now);
        // Help opens only on the first start, because the check is on whether the key exists, not
        // on its value.
        if (!PlayerPrefs.HasKey("DailyHelp"))
        {
            Help();
            PlayerPrefs.SetInt("DailyHelp", 0);
        }
    }
    void OnEnable()
    {
        // CD is null until a day has been chosen; after that, re-enabling refreshes its stars and
        // selects the same day again.
        if (CD != null)
        {
            CD.CheckStar();
            CheckChooseDay(CD);
        }
    }
    void OnDisable()
    {
        Tran_MedalTip.DOKill();
        Tran_MedalTip.localScale = Vector3.zero;
    }
    private int Page;
    void CheckCalendarData(DateTime _dt)
    {
        CurrentDT = _dt;
        CalendarYear = _dt.Year;
        CalendarMonth = _dt.Month;
        DateTime dt = new DateTime(CalendarYear, CalendarMonth, 1);
        // StartDay is the weekday of the 1st plus 7, and EndDay adds the month length; a 30-day
        // month starting on Wednesday (3) gives 10 and 40.
        int StartDay = (int)dt.DayOfWeek + 7; // 当月日历的开始日期
        int EndDay = StartDay + DateTime.DaysInMonth(CalendarYear, CalendarMonth);
        Text_Month.text = ((Ab_Month)CalendarMonth).ToString();
        MonthStarCount = 0;
        CheckCalendar(StartDay, EndDay,_dt.Day);
        CheckMedal();
        // Both arrows start fully opaque; Page 0 (the current month) dims the right one and Page
        // -3 dims the left one.
        DateSetting.SetImageA(Img_RR, 1);
        DateSetting.SetImageA(Img_LR, 1);
        if (Page == 0)
            DateSetting.SetImageA(Img_RR, 0.5f);
        else if (Page == -3)
            DateSetting.SetImageA(Img_LR, 0.5f);
    }
    void CheckMedal()
    {
        DateSetting.SetImageA(Img_Medals[0], 0.5f);
        DateSetting.SetImageA(Img_Medals[1], 0.5f);
        DateSetting.SetImageA(Img_Medals[2], 0.5f);
        // Thresholds of 25, 50 and 80 stars light the three medals; ClickMedal shows progress
        // against the same numbers.
        if (MonthStarCount >= 25)
            DateSetting.SetImageA(Img_Medals[0], 1f);
        if (MonthStarCount >= 50)
            DateSetting.SetImageA(Img_Medals[1], 1f);
        if (MonthStarCount >= 80)
            DateSetting.SetImageA(Img_Medals[2], 1f);
    }
    public void CheckChooseDay(CalendarDate _CD)
    {
        CD = _CD;
        ChooseDay = _CD.Day;
        // Five cleared levels means the day is solved.
        Btn_Play.SetActive(DailyLv < 5);
        Btn_Solved.SetActive(DailyLv >= 5);
        if (Btn_Play.activeSelf)
        {
            // Compares the day number and the month with today: today keeps the default sprite and
            // other days show Sp_Play.
            if (ChooseDay == DateTime.Now.Day && CurrentDT.Month == DateTime.Now.Month)
                Btn_Play.GetComponent<Image>().overrideSprite = null;
            else
                Btn_Play.GetComponent<Image>().overrideSprite = Sp_Play;
        }
        Tran_Choose.position = _CD.transform.position;
        DD.Check();
    }
    /// <summary>
    /// Levels 1–2 use a "4_" prefix, 3–4 use "5_" and level 5 uses "6_"; nothing is built once
    /// DailyLv reaches 5.
    /// </summary>
    public void BuildDailyGame()
    {
        switch (DailyLv)
        {
            case 0:GameScene.instance.Build("4_" + Lv1ID); break;
            case 1:GameScene.instance.Build("4_" + Lv2ID); break;
            case 2:GameScene.instance.Build("5_" + Lv3ID); break;
            case 3:GameScene.instance.Build("5_" + Lv4ID); break;
            case 4:GameScene.instance.Build("6_" + Lv5ID); break;
        }
    }
    /// <summary>
    /// Exclusive upper bounds for Random.Range, so the IDs drawn run from 1 to the value minus one.
    /// </summary>
    private int FourNum = 852;
    private int FiveNum = 775;
    private int SixNum = 471;
    private int Lv1ID
    {
        get
        {
            // Draws a random ID only when none is stored, saves it and returns the stored value.
            // The key holds no date, so every day shown here reads the same ID.
            PlayerPrefs.SetInt("DailyLv1", PlayerPrefs.GetInt("DailyLv1", UnityEngine.Random.Range(1,FourNum)));
            return PlayerPrefs.GetInt("DailyLv1");
        }
    }
    private int Lv2ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv2", PlayerPrefs.GetInt("DailyLv2", UnityEngine.Random.Range(1, FourNum)));
            return PlayerPrefs.GetInt("DailyLv2");
        }
    }
    private int Lv3ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv3", PlayerPrefs.GetInt("DailyLv3", UnityEngine.Random.Range(1, FiveNum)));
            return PlayerPrefs.GetInt("DailyLv3");
        }
    }
    private int Lv4ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv4", PlayerPrefs.GetInt("DailyLv4", UnityEngine.Random.Range(1, FiveNum)));
            return PlayerPrefs.GetInt("DailyLv4");
        }
    }
    private int Lv5ID
    {
        get
        {
            PlayerPrefs.SetInt("DailyLv5", PlayerPrefs.GetInt("DailyLv5", UnityEngine.Random.Range(1, SixNum)));
            return PlayerPrefs.GetInt("DailyLv5");
        }
    }
    public void Close()
    {
        AudioManager.PlaySound(1);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Home);
    }
    public void Play()
    {
        // Guards against playing a solved day or any date other than today.
        if (DailyLv > 4 || ChooseDay != DateTime.Now.Day || CurrentDT.Month != DateTime.Now.Month)
            return;
        AudioManager.PlaySound(0);
        Bo_DailyChallenge = true;
        // The level is built in the callback, once the game scene is in place.
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () => 
        {
            BuildDailyGame();
        });
    }
    /// <summary>
    /// Page counts months back from the current one and stays between -3 and 0.
    /// </summary>
    public void LeftArrow()
    {
        if (Page == -3)
            return;
        AudioManager.PlaySound(0);
        Page--;
        CurrentDT = CurrentDT.AddMonths(-1);
        CheckCalendarData(CurrentDT);
    }
    public void RightArrow()
    {
        if (Page == 0)
            return;
        AudioManager.PlaySound(0);
        Page++;
        CurrentDT = CurrentDT.AddMonths(1);
        CheckCalendarData(CurrentDT);
    }
    public void Help()
    {
        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
    }
    public void ClickMedal(int _lv)
    {
        AudioManager.PlaySound(0);
        Tran_MedalTip.DOKill();
        Tran_MedalTip.localScale = Vector3.zero;
        // _lv is 1-based, from 1 to 3, matching Img_Medals[0..2].
        DateSetting.SetPositionX(Tran_MedalTip,Img_Medals[_lv-1].transform.position.x);
        switch(_lv)
        {
            // Progress is capped at the threshold, so 30 stars shows "25/25".
            case 1: Text_MedalTip.text = Math.Min(25, MonthStarCount) + "/25"; break;
            case 2:Text_MedalTip.text = Math.Min(50, MonthStarCount) + "/50"; break;
            case 3: Text_MedalTip.text = Math.Min(80, MonthStarCount) + "/80"; break;
        }
        // Grows the tip in over 0.2 s, waits 0.5 s, then shrinks it away.
        Tran_MedalTip.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack).OnComplete(delegate { Tran_MedalTip.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetDelay(0.5f); });
    }
}
