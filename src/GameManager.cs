/*
 * Starts the game, applies day-based resets, and keeps player values in PlayerPrefs. Start takes
 * scene controllers from SceneManager.Scenes, which relies on SceneManager's Awake having filled
 * that array first. InitGameData loads the level data, clears daily keys once per date by
 * comparing against Today, and then registers each extra word as a PlayerPrefs key in the
 * background. The Gold and ThemeID setters save first and then raise CheckDataEvent and CheckTheme
 * for listeners.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private void Awake()
    {
        // Pools are set up in Awake so that they exist before any Start method spawns objects.
        PoolManagerUtils.Init();

        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Today's whole date as yyyyMMdd, the value saved under CheckDay and NewDay.
    /// </summary>
    static int Today
    {
        get { return int.Parse(DateTime.Now.ToString("yyyyMMdd")); }
    }

    public void InitGameData()
    {
        DataManager.Init();
        // Compares the whole date as yyyyMMdd, so the same day number in a later month is a new day.
        if (PlayerPrefs.GetInt("CheckDay", 0) != Today)
        {
            PlayerPrefs.SetInt("CheckDay", Today);
            CheckDailyData();
        }

        // Must come after DataManager.Init, which fills Arry_ExtraWords.
        StartCoroutine(CheckExtraWords());
        // Uses a separate key from CheckDay, so the wider NewDay reset keeps its own record and
        // stamps NewDay when it runs.
        if (Today != PlayerPrefs.GetInt("NewDay", 0))
        {
            NewDay();
        }
    }
    void Start()
    {
        // Index 0 is SceneName.Game, because SceneManager fills Scenes in enum order.
        GameScene.instance = SceneManager.instance.Scenes[0].GetComponent<GameScene>();
        Debug.Log(TJ.DevKit.TJDK.GO);
        Debug.Log(TJSDKBase.Instance);
        // Only the first launch sets Chapter1 and First; both paths then open Home.
        if (!PlayerPrefs.HasKey("First"))
        {
            FirstEnter();
            GameStart();
        }
        else
        {
            GameStart();
        }
        StartCoroutine(MyFunction.DelayDo(() =>
        {
        }, 0.1f));
    }
    private void CheckDailyData()
    {
        PlayerPrefs.DeleteKey("DailyLv1");
    }
    IEnumerator CheckExtraWords()
    {
        int _n = DataManager.Arry_ExtraWords.Length;
        if (_n == PlayerPrefs.GetInt("ExtraWordsCount", 0))
        {
            yield break;
        }
        else
        {
            for (int i = PlayerPrefs.GetInt("ExtraWordsCount", 0); i < _n; i++)
            {
                if (!string.IsNullOrEmpty(DataManager.Arry_ExtraWords[i]))
                {
                    // The key is "Extra" plus the lowercased word without '\r', and each key is
                    // reset to 0.
                    string _str = "Extra" + DataManager.Arry_ExtraWords[i].TrimEnd('\r').ToLower();
                    PlayerPrefs.SetInt(_str, 0);
                }
                if ((i + 1) % 10 == 0)
                {
                    yield return 5;
                }
            }
        }
        PlayerPrefs.SetInt("ExtraWordsCount", _n);
    }
    private void FirstEnter()
    {
        PlayerPrefs.SetInt("Chapter1", 1);
        PlayerPrefs.SetInt("First", 1);
    }
    void GameStart()
    {
        // Index 5 is SceneName.Chapter in the enum order.
        ChapterScene.instance = SceneManager.instance.Scenes[5].GetComponent<ChapterScene>();
        SceneManager.instance.OpenScene(SceneManager.SceneName.Home);
    }

    private void NewDay()
    {
        PlayerPrefs.SetInt("NeedCheck", 0);
        PlayerPrefs.DeleteKey("DailyReward");
        PlayerPrefs.DeleteKey("levelclear_intcount");
        PlayerPrefs.DeleteKey("shuffle_videocount");
        PlayerPrefs.DeleteKey("wakeup_intcount");
        PlayerPrefs.DeleteKey("freecoin_videocount");
        PlayerPrefs.DeleteKey("spindouble_videocount");
        PlayerPrefs.DeleteKey("fdailydouble_videocount");

        PlayerPrefs.DeleteKey("DailyLv1");
        PlayerPrefs.DeleteKey("DailyLv2");
        PlayerPrefs.DeleteKey("DailyLv3");
        PlayerPrefs.DeleteKey("DailyLv4");
        PlayerPrefs.DeleteKey("DailyLv5");
        PlayerPrefs.SetInt("NewDay", Today);
    }
    public static int ThemeID
    {
        get
        {
            return PlayerPrefs.GetInt("ThemeID", 4);
        }
        set
        {
            PlayerPrefs.SetInt("ThemeID", value);
            if (CheckTheme != null)
            {
                CheckTheme();
            }
        }
    }
    public static DateTime ThemeBuyTime
    {
        get
        {
            // The time is stored as a ticks string. If it is missing or not later than now, a new
            // time three hours ahead is stored, so the result is always later than the moment of
            // the call. For example, a stored time one hour in the past gives now plus three
            // hours.
            string _str = PlayerPrefs.GetString("ThemeBuyTime");
            DateTime _t = string.IsNullOrEmpty(_str) ? DateTime.Now : new DateTime(long.Parse(_str));
            if (_str == null || _t <= DateTime.Now)
            {
                _t = DateTime.Now.AddHours(3);
                PlayerPrefs.SetString("ThemeBuyTime", _t.Ticks.ToString());
            }
            return _t;
        }
    }
    public static bool Bo_ShowPackage
    {
        get
        {
            // True until the setter is given true. Setting false does nothing, so once hidden the
            // package stays hidden.
            return !PlayerPrefs.HasKey("Package");
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("Package", 1);
            }
        }
    }
    public static int Gold
    {
        get
        {
            return PlayerPrefs.GetInt("Gold", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            if (CheckDataEvent != null)
            {
                CheckDataEvent(DataType.Gold);
            }
        }
    }
    public static bool Bo_NoAdv
    {
        get
        {
            // Only the key's presence counts. The stored 0 is never read, and setting false cannot
            // clear it.
            return PlayerPrefs.HasKey("Bo_NoAdv");
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("Bo_NoAdv", 0);
            }
        }
    }
    public enum DataType
    {
        Gold
    }
    public static Action CheckTheme;
    public static Action<DataType> CheckDataEvent;
    private void Update()
    {
        // Escape is also the key Unity reports for the Android back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
    }
    private static Action ig;
}
