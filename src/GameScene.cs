/*
 * Runs the play screen of a word-connection puzzle, with most of its state held in static fields
 * shared with the letter, answer and scene classes. Build turns a level id into answer slots (up
 * to three columns, or one list in the daily challenge) and a ring of letter tiles. While a word
 * is being connected, CurrentWords is mirrored on a board and a Curvy spline that follows the
 * pointer is drawn into a LineRenderer. Setting Bo_ConnectWords to false ends the stroke:
 * CheckAnswer scores the word as an answer, a bonus or extra word, or a miss. CheckSuccess then
 * starts IE_Success once the level is cleared. Around this sit the idle guide hand, paid and free
 * hints, letter reordering, combos, banners and the daily score bar.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameBrick.UI;
using MyTools;
using TapTap.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Action = System.Action;

/// <summary>
/// Scene controller for one level at a time; instance is set in Awake, and the static members below
/// reach the live scene through it.
/// </summary>
public class GameScene : SceneCtrl
{
    /// <summary>
    /// Static handle used by the static properties and by CheckAnswer and CheckSuccess to reach the
    /// live scene; it is null until Awake has run.
    /// </summary>
    public static GameScene instance;

    /// <summary>
    /// True from the end of Build until IE_Success starts; the open-menu, hint and reorder handlers
    /// do nothing while it is false.
    /// </summary>
    public static bool Bo_Playing = false;

    public static bool bo_connectwords = false;

    public ExtraWordsScene bonuswordsScene;

    /// <summary>
    /// Tiles of the current stroke: the Bo_ConnectWords setter refreshes them and CheckAnswer
    /// shakes them on a miss.
    /// </summary>
    public static List<Letter> List_Btn_Letter = new List<Letter>();
    /// <summary>
    /// Maps a letter's text to its tile for the guide hand. Build fills it only while the Chapter1
    /// pref is at most 5.
    /// </summary>
    public static Dictionary<string, Letter> dic_Btn_Letter = new Dictionary<string, Letter>();
    public UnityEngine.Camera UICam;

    /// <summary>
    /// Fixed spline points added per tile by AddCurvySplineSegment, in stroke order;
    /// RemoveCurvySplineSegment pops from the end.
    /// </summary>
    public static List<CurvySplineSegment> List_Curvy = new List<CurvySplineSegment>();
    public static Action GameRecovery;

    /// <summary>
    /// Answer slots not yet solved; an answer found in CurrentGameData but missing here counts as
    /// already found, and an empty list means the level is won.
    /// </summary>
    public static List<EmptyAnswer> List_EmptyAnswer = new List<EmptyAnswer>();

    public static LineRenderer LR_Finger;

    public static List<Vector3> List_LetterPos = new List<Vector3>();

    public static List<WordsRecord> List_WordsRecord = new List<WordsRecord>();

    public EmptyAnswer Pref_EA;

    public Letter Pref_Letter;

    public ScrollRect SR_Answers;
    public VerticalLayoutGroup AnswerGroup;
    public HorizontalLayoutGroup HAnswerGroup;
    public Transform[] Array_AnswerGroup;
    /// <summary>
    /// Number of answers placed in each of the three columns, so SetAnswerGroup can work out where
    /// the next column starts in CurrentGameData.Answers.
    /// </summary>
    private int[] GroupCount = new int[] {0, 0, 0};
    public Transform LettersGroup;
    public Transform Tran_Tip;
    public Transform Tran_Gold;
    public Transform Tran_GoldEffect;
    public Transform Tran_ScoreEffect;
    public CurvySpline curvySpline2;

    public GameObject DailyScoreObj;
    public GameObject DailyTipObj;
    public Animation ComboAnim;
    public Animation TipAnim;
    public Sprite[] Sp_Combo;
    public Image Img_DailyScore;
    public Text Text_DailyScore;
    public Text Text_CurrentLevel;
    public Text Text_Tip;
    public static CurvySpline curvySpline;
    public static GameData CurrentGameData;
    public static bool Bo_ConnectWords
    {
        get { return bo_connectwords; }
        // Ending a stroke must check the word before the tiles are refreshed and CurrentWords is
        // cleared, because CheckAnswer reads both.
        set
        {
            if (value == false)
            {
                CheckAnswer();

                // This loop only ends once each Refresh call takes its letter out of
                // List_Btn_Letter.
                while(List_Btn_Letter.Count > 0)
                {
                    List_Btn_Letter[0].Refresh();
                }

                CurrentWords = string.Empty;
            }

            bo_connectwords = value;
        }
    }

    public static string currentwords;
    public static string CurrentWords
    {
        get { return currentwords; }
        // Every assignment also redraws the connected-word board, so instance must already be set.
        set
        {
            currentwords = value;
            instance.CheckCurrentWords();
        }
    }
    private static CurvySplineSegment mouseSplineSegment;

    /// <summary>
    /// Persisted in PlayerPrefs as "chapter_level", and "1_1" is returned until something is
    /// stored.
    /// </summary>
    public static string CurrentLevel
    {
        get { return PlayerPrefs.GetString("CurrentLevel", "1_1"); }
        set
        {
            PlayerPrefs.SetString("CurrentLevel", value);
        }
    }

    public GameObject CloseBanner;
    public GameObject guide;
    public GameObject freeGold;
    private Tween guide1;
    private Tween guide2;
    Vector3[] Points;
    public static string BuildLvid;

    public override void CloseScene()
    {
        // Runs the shared recovery callback before the scene is hidden; OnDisable then clears the
        // tip.
        if (GameRecovery != null)
        {
            GameRecovery();
        }

        this.gameObject.SetActive(false);
    }

    void Awake()
    {
        instance = this;
        LR_Finger = this.GetComponent<LineRenderer>();
    }

    private bool hasdadian = false;

    private bool Bo_LevelReward  = false;

    void OnEnable()
    {
        CheckExtraWordsNum();
    }

    void OnDisable()
    {
        // Stops any running tip fade so the tip starts hidden the next time the scene is shown.
        Tran_Tip.GetComponent<CanvasGroup>().DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
    }
    void Update()
    {
        // ShowCombo sets _comboCD to 3 seconds, so the combo resets when no word is scored within
        // that window.
        if (_comboCD > 0)
        {
            _comboCD -= Time.deltaTime;
        }
        else
        {
            if (_combo > 0)
                _combo = 0;
        }

        // A press during play hides the guide hand; the release schedules it again, so the hand
        // only shows after a pause with no input.
        if (Bo_Playing && Input.GetKeyDown(KeyCode.Mouse0))
        {
            CloseGuide();
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            StartGuide();
        }
    }

    void StartGuide()
    {
        // The guide only runs while the Chapter2 pref is at most 5. It repeats every 5 seconds
        // under the "DelayGuide" timer, which CloseGuide destroys.
        if (PlayerPrefs.GetInt("Chapter2", 0)<=5 )
        {
            TimerManager.AddTimerRepeat("DelayGuide", 5f, args => { CheckGuide(); });
        }
        
    }
    /// <summary>
    /// Builds the guide path from the tiles that spell the first unsolved answer. It returns when
    /// there are no slots or the lookup is empty, which is the case for players past the Chapter1
    /// limit.
    /// </summary>
    void CheckGuide()
    {
        if (List_EmptyAnswer == null || List_EmptyAnswer.Count == 0 || dic_Btn_Letter == null || dic_Btn_Letter.Count == 0)
        {
            return;
        }
        char[] chars = List_EmptyAnswer[0].Answer.ToCharArray();

        Vector3[] points = new Vector3[chars.Length];
        for (int i = 0; i < chars.Length; i++)
        {
            // A character with no tile in the lookup leaves its point at Vector3.zero.
            if (dic_Btn_Letter.ContainsKey(chars[i] + string.Empty) && dic_Btn_Letter[chars[i] + string.Empty] != null)
            {
                points[i] = dic_Btn_Letter[chars[i] + string.Empty].transform.position;
            }
        }
        GuidePath(points);
    }
    void GuidePath(Vector3[] path)
    {
        guide.SetActive(true);
        guide.GetComponent<Image>().DOFade(1, 0.2f);
        guide.transform.position = path[0];
        // The hand takes 0.5 s per point, e.g. 1.5 s for a three-letter answer, then fades out
        // over 0.2 s and hides. The tweens are kept so CloseGuide can kill them.
        guide1 = guide.transform.DOPath(path, 0.5f * path.Length).OnComplete(() =>
        {
            guide1 = null;
            guide2 = guide.GetComponent<Image>().DOFade(0, 0.2f).OnComplete(() =>
            {
                guide2 = null;
                guide.SetActive(false);
            });
        });

    }

    /// <summary>
    /// Cancels the repeating timer and both guide tweens, so a pending fade-out callback cannot
    /// hide or reactivate the hand later.
    /// </summary>
    void CloseGuide()
    {
        TimerManager.Destroy("DelayGuide");
        guide.SetActive(false);
        if (guide1 != null)
        {
            guide1.Kill();
            guide1 = null;
        }

        if (guide2 != null)
        {
            guide2.Kill();
            guide2 = null;
        }
    }

    public bool b_firstFreeTip = false;
    public bool b_TipOpen = false;
    void LateUpdate()
    {
        if (Bo_ConnectWords && !Letter.Bo_UpCD)
        {
            // Moves the trailing spline point onto the pointer; z = -0.1 keeps the line in front
            // of the tiles.
            Vector3 screenPoint = UICam.ScreenToWorldPoint(Input.mousePosition);
            screenPoint.z = -0.1f;
            if (mouseSplineSegment != null)
            {
                mouseSplineSegment.transform.position = screenPoint;
            }

            if (curvySpline == null)
            {
                curvySpline = GameObject.Find("SplineOuter").GetComponent<CurvySpline>();
            }
            // The line is resampled from the whole spline each frame, so its point count follows
            // the spline's approximation rather than the tile count.
            Points = curvySpline.GetApproximation();
            LR_Finger.positionCount = Points.Length;
            for (int i = 0; i < Points.Length; i++)
            {
                LR_Finger.SetPosition(i, Points[i]);
            }
        }
        else if (LR_Finger.positionCount > 0)
        {
            LR_Finger.positionCount = 0;
            curvySpline.Clear();
            List_Curvy.Clear();
        }
    }
    /// <summary>
    /// Lays out a level from an id "chapter_level". Its numeric level is (chapter - 1) * 5 + level,
    /// e.g. "3_2" gives 12. This number is sent as "level12" and shown as the level label outside
    /// the daily challenge.
    /// </summary>
    public void Build(string _lvid)
    {
        freeGold.SetActive(TJAds.RewardReady(new TJAds.Param()));
        // The reorder counter is per level, so the free-gold offer in Reorder can come back on
        // each new level.
        reorderCount = 0;
        print(_lvid);
        BuildLvid = _lvid;
        TJGsa.LevelStart(new TJGsa.Param()
        {
            id = "level" + ((int.Parse(_lvid.Split('_')[0]) - 1) * 5 + int.Parse(_lvid.Split('_')[1]))
        });

        if (string.IsNullOrEmpty(CurrentWords) || CurrentWords != _lvid)
        {
            List_WordsRecord.Clear();
        }

        // The explanation screen opens on levels 1_1 and 1_3 only while the Chapter1 pref is still
        // at or below that level's number.
        if (_lvid == "1_1" && PlayerPrefs.GetInt("Chapter1", 0) <= 1)
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
        }
        else 
        if (_lvid == "1_3" && PlayerPrefs.GetInt("Chapter1", 0) <= 3)
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
        }

        _combo = 0;
        if (DailyScene.Bo_DailyChallenge)
        {
            Text_CurrentLevel.text = (DailyScene.DailyLv+1) + "/" + "5";
        }
        else
        {
            Text_CurrentLevel.text = "第 " + ((int.Parse(_lvid.Split('_')[0]) - 1) * 5 + int.Parse(_lvid.Split('_')[1])) + " 关";
        }
        CurrentGameData = DataManager.GetGameData(_lvid);
        // With no data for the id, the build stops here, after the labels and analytics above but
        // before any slot or tile is created.
        if (CurrentGameData == null)
        {
			return;
		}

        int lv = ((int.Parse(_lvid.Split('_')[0]) - 1) * 5 + int.Parse(_lvid.Split('_')[1]));
        if (lv>300 && !hasdadian && !DailyScene.Bo_DailyChallenge)
        {
            hasdadian = true;
            StartCoroutine(MyFunction.DelayDo(() =>
            {
                hasdadian = false;
            },1f));
        }
        DailyScoreObj.SetActive(DailyScene.Bo_DailyChallenge);

        DailyTipObj.SetActive(false);
        if (DailyScene.Bo_DailyChallenge)
        {
            DailyInit();
        }
        else
        {
            // The level is saved before JudgeReward, which reads it back through CurrentLevel.
            CurrentLevel = _lvid;
        }
        JudgeReward();
        if (DailyScene.Bo_DailyChallenge == false)
        {
            int maxRow = 0;
            List_EmptyAnswer.Clear();
            HAnswerGroup.transform.localScale = Vector3.zero;
            for (int i = 0; i < Array_AnswerGroup.Length; i++)
            {
                Array_AnswerGroup[i].gameObject.SetActive(false);
            }

            // Up to 4 answers use one column. Up to 16 split into two with the first taking the
            // larger half, e.g. 7 gives 4 and 3. More than 16 use three columns of ceil(n/3), e.g.
            // 17 gives 6, 6 and 5.
            if (CurrentGameData.Answers.Length <= 4)
            {
                SetAnswerGroup(0, CurrentGameData.Answers.Length);
                maxRow = CurrentGameData.Answers.Length;
            }
            else if (CurrentGameData.Answers.Length <= 16)
            {
                int s2 = (int) Mathf.Ceil(CurrentGameData.Answers.Length/2.0f);
                SetAnswerGroup(0, s2);
                SetAnswerGroup(1, CurrentGameData.Answers.Length - s2);
                maxRow = s2;
            }
            else
            {
                int s3 = (int) Mathf.Ceil(CurrentGameData.Answers.Length/3.0f);
                SetAnswerGroup(0, s3);
                SetAnswerGroup(1, s3);
                SetAnswerGroup(2, CurrentGameData.Answers.Length - 2*s3);
                maxRow = s3;
            }

            // The scale is picked from the tallest column: taller columns get a smaller scale. Any
            // count outside 1 to 12 leaves s at 0.
            float s = 0;
            switch (maxRow)
            {
                case 1:
                case 2:
                case 3:
                    s = 0.9f;
                    break;
                case 4:
                    s = 0.7f;
                    break;
                case 5:
                    s = 0.55f;
                    break;
                case 6:
                    s = 0.46f;
                    break;
                case 7:
                    s = 0.39f;
                    break;
                case 8:
                    s = 0.35f;
                    break;
                case 9:
                    s = 0.31f;
                    break;
                case 10:
                    s = 0.28f;
                    break;
                case 11:
                    s = 0.25f;
                    break;
                case 12:
                    s = 0.23f;
                    break;
            }


            // The group starts at zero scale (set above); waitEndofFrame applies the real scale
            // once layout has sized it.
            HAnswerGroup.spacing = 1 + Random.Range(-0.1f, 0.1f);
            HAnswerGroup.SetLayoutHorizontal();
            StartCoroutine(waitEndofFrame(s));
        }

        int l = CurrentGameData.Letters.Length;

        if (DailyScene.Bo_DailyChallenge)
        {
            // Slot spacing shrinks with the letter count, e.g. 4 letters gives Lerp(1.35, 1, 0.5)
            // = 1.175, clamped at 1 from 6 letters up.
            AnswerGroup.spacing = Mathf.Lerp(1.35f, 1f, (l - 2)/4f);
            List_EmptyAnswer.Clear();
            foreach (string s in CurrentGameData.Answers)
            {
                EmptyAnswer _EA = Instantiate(Pref_EA, AnswerGroup.transform.position, Quaternion.identity);
                _EA.transform.SetParent(AnswerGroup.transform, false);
                // Only the first answer that uses every letter gets the level reward, since the
                // flag is cleared once it is given.
                if (s.Length == l && Bo_LevelReward)
                {
                    _EA.Set(s, l, true);
                    Bo_LevelReward = false;
                }
                else
                {
                    _EA.Set(s, l, false);
                }

                _EA.gameObject.SetActive(!DailyScene.Bo_DailyChallenge);
            }
        }

        int s1 = 0;
        // Tiles sit evenly on a circle starting at the top (90 degrees) and going
        // counterclockwise. For 5 letters the step is 72 degrees and the radius Lerp(1.5, 1.8,
        // 0.5) = 1.65, clamped between 1.5 and 1.8.
        float angle = 360 / (float)l;
        float radius = Mathf.Lerp(1.5f, 1.8f, (l - 3)/ 4f);
        dic_Btn_Letter.Clear();
        foreach (string s22 in CurrentGameData.Letters)
        {
            Letter _l = Instantiate(Pref_Letter, LettersGroup.position + new Vector3(Mathf.Cos((90 + angle * s1) * Mathf.Deg2Rad), Mathf.Sin((90 + angle * s1) * Mathf.Deg2Rad),0)* radius,Quaternion.identity);
            _l.transform.SetParent(LettersGroup);
            DateSetting.SetLocalEulerAnglesZ(_l.transform, Random.Range(-12f, 12f));
            _l.Set(s22);
            s1++;
            // Only early players fill the lookup used by the guide hand. A repeated character
            // keeps its last tile.
            if (PlayerPrefs.GetInt("Chapter1", 0) <= 5)
            {
                dic_Btn_Letter[_l.Content] = _l;
            }
        }
        DateSetting.SetLocalPositionY(AnswerGroup.transform, -100);
        Bo_Playing = true;
        bonuswordsScene.OnLevelCreat(CurrentGameData);
        StartGuide();
        b_firstFreeTip = true;
        // isFirst is static and counts builds, so the rating prompt can open from the second build
        // onward. NeedCheck is set to 1 when it opens, so it opens at most once.
        isFirst++;
        
        if (isFirst>=2&&PlayerPrefs.GetInt("HasRate")==0 && PlayerPrefs.GetInt("NeedCheck")==0&& PlayerPrefs.GetInt("Chapter3", 0) >= 5 &&TJCfg.adOpen)
        {
            PlayerPrefs.SetInt("NeedCheck",1);
            SceneManager.instance.OpenScene(SceneManager.SceneName.RateGame);
        }
        // A banner is only attempted once the Chapter2 pref reaches 1 and some ad component
        // reports a banner ready; the close button is hidden whenever it is shown.
        if (PlayerPrefs.GetInt("Chapter2", 0) >= 1)
        {
                    if(needShowBanner())
                    {
                        {
                            ThemeCtrlWithBanner.bannerState = true;
                            TJAds.ShowBanner(new TJAds.Param());
                            if (ThemeCtrlWithBanner.BannerDidShowCallback != null)
                            {
                                ThemeCtrlWithBanner.BannerDidShowCallback();
                            }
                            CloseBanner.SetActive(false);

                        }

                    }
        }

      
    }

    public bool needShowBanner()
    {

        // Returns true on the first ad component that reports a banner ready, and false when there
        // are no components or none is ready.
        TJAds.Api[] tJAds = TJ.DevKit.TJDK.GO.GetComponents<TJAds.Api>();

        foreach (var _api in tJAds)
        {
            if (_api.ADReady(new TJAds.Param(), TJAds.Type.banner))
            {
                return true;
            }
        }

        return false;
    }
    public void CloseBannerClick()
    {
        // Does nothing unless a banner is marked as showing; otherwise it clears the flag,
        // notifies listeners and removes the banner.
        if (ThemeCtrlWithBanner.bannerState == true)
        {
            CloseBanner.SetActive(false);
            ThemeCtrlWithBanner.bannerState = false;
            if (ThemeCtrlWithBanner.BannerDidRemoveCallback != null)
            {
                ThemeCtrlWithBanner.BannerDidRemoveCallback();
            }
            TJAds.RemoveBanner(new TJAds.Param());
        }
    }
    private IEnumerator waitEndofFrame(float _scale)
    {
        // Waits a frame and then to the end of the next one so the layout has set the group's
        // width. The scale is capped so the width times the scale stays at most 6, then multiplied
        // by the screen factor.
        yield return 1;
        yield return new WaitForEndOfFrame();
        _scale = Mathf.Min(_scale, 6/HAnswerGroup.GetComponent<RectTransform>().sizeDelta.x);
        HAnswerGroup.transform.localScale = Vector3.one*_scale*ScreenHelper.size.x;
    }

    /// <summary>
    /// Creates one column's slots from a contiguous slice of the answers; it must be called for
    /// columns 0, 1 and 2 in order, because the start index adds up the earlier GroupCount entries.
    /// </summary>
    private void SetAnswerGroup(int _id, int _count)
    {
        Array_AnswerGroup[_id].gameObject.SetActive(true);
        GroupCount[_id] = _count;
        int _start;
        if (_id == 0)
        {
            _start = 0;
        }
        else if (_id == 1)
        {
            _start = GroupCount[0];
        }
        else
        {
            _start = GroupCount[0] + GroupCount[1];
        }

        for (int i = _start; i < _start + _count; i++)
        {
            EmptyAnswer _EA = Instantiate(Pref_EA, AnswerGroup.transform.position, Quaternion.identity);
            _EA.transform.SetParent(Array_AnswerGroup[_id], false);
            if (CurrentGameData.Answers[i].Length == CurrentGameData.Letters.Length && Bo_LevelReward)
            {
                _EA.Set(CurrentGameData.Answers[i], CurrentGameData.Letters.Length, true);
                Bo_LevelReward = false;
            }
            else
            {
                _EA.Set(CurrentGameData.Answers[i], CurrentGameData.Letters.Length, false);
            }

            // Each slot is shown 0.2 s later unless it has been destroyed by then; the check reads
            // the daily flag again at that moment.
            StartCoroutine(MyFunction.DelayDo(() =>
            {
                if (_EA != null)
                {
                    _EA.gameObject.SetActive(!DailyScene.Bo_DailyChallenge);
                }
            }, 0.2f));
        }
    }


    /// <summary>
    /// Grants the level reward when the level part of the id is a multiple of 3 (e.g. "2_3" or
    /// "4_6") and no "LevelReward" pref exists for that level; daily challenges never get it.
    /// </summary>
    private void JudgeReward()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            Bo_LevelReward = false;
            return;
        }

        string[] stage = CurrentLevel.Split(new[] { '_' });
        int chapter = int.Parse(stage[1]);
        if (chapter % 3 == 0 && PlayerPrefs.HasKey("LevelReward" + CurrentLevel) == false)
        {
            Bo_LevelReward = true;
        }
        else
        {
            Bo_LevelReward = false;
        }
    }


    public static void CheckAnswer()
    {
        // A single-tile stroke is treated as cancelled and is not scored.
        if (CurrentWords.Length == 1)
        {
            print("cancel");
            return;
        }

        if (!CurrentGameData.Answers.Contains(CurrentWords))
        {
            // In B-type levels outside the daily challenge, bonus words are tracked per level
            // under "ExtraConnectLevel" + level + word. In other cases an extra word counts only
            // if an "Extra" + word pref exists, where 0 means not yet found.
            if (DataManager.LevelType.Equals("B") && !DailyScene.Bo_DailyChallenge)
            {
                if (CurrentGameData.Bonuswords.Contains(CurrentWords))
                {
                    if (PlayerPrefs.GetInt("ExtraConnectLevel" + CurrentLevel+currentwords, 0) == 0)
                    {
                        ExtraWordsScene.CurrentNum += 1;
                        
                        PlayerPrefs.SetInt("ExtraConnectLevel" + CurrentLevel+CurrentWords, 1);

                        instance.bonuswordsScene.AddWord(CurrentWords);

                        instance.ShowCombo();
                        instance.CollectExtraWords();
                        AudioManager.PlaySound(9);
                    }
                    else
                    {
                        print("Extra repeat");

                        instance.ShowTip("你已经找到这个额外词语啦!");
                        AudioManager.PlaySound(11);
                    }


                    return;
                }
            }
            else if (PlayerPrefs.HasKey("Extra" + CurrentWords))
            {
                if (PlayerPrefs.GetInt("Extra" + CurrentWords) == 0)
                {
                    ExtraWordsScene.CurrentNum += 1;

                    PlayerPrefs.SetInt("Extra" + CurrentWords, 1);

                    instance.ShowCombo();
                    instance.CollectExtraWords();

                    AudioManager.PlaySound(9);
                    return;
                }
                else
                {
                    print("Extra repeat");

                    instance.ShowTip("你已经找到这个额外词语啦!");
                    AudioManager.PlaySound(11);
                }

                return;
            }

            // A miss: the word is checked against reversed answers, the combo resets and every
            // tile in the stroke shakes.
            instance.CheckDiandao(CurrentWords);

            instance._combo = 0;
            foreach (var v in List_Btn_Letter)
            {
                v.Shake();
            }

            AudioManager.PlaySound(11);
        }
        else
        {
            foreach (var v in List_EmptyAnswer)
            {
                if (CurrentWords == v.Answer)
                {
                    if (DailyScene.Bo_DailyChallenge && instance.DailyTipObj.activeSelf)
                    {
                        instance.DailyTipObj.SetActive(false);
                    }
                    v.ShowAnswer();
                    // ShowCombo increments the combo before the sound is chosen, so the third word
                    // in a row still plays sound 3 and the fourth plays sound 12; reward slots
                    // always play sound 9.
                    instance.ShowCombo();
                    if (v.Bo_Reward)
                    {
                        AudioManager.PlaySound(9);
                    }
                    else if (instance._combo < 4)
                    {
                        AudioManager.PlaySound(3);
                    }
                    else
                    {
                        AudioManager.PlaySound(12);
                    }

                    return;
                }
            }

            // Valid answers with no open slot reach here and are not scored again.
            print("repeat");
        }
    }

    /// <summary>
    /// The daily challenge ends when the score reaches the target; a normal level ends when no
    /// answer slot is left.
    /// </summary>
    public static void CheckSuccess()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            if (DailyScene.DailyScore >= DailyScene.DailyTargetScore)
            {
                
                instance.StartCoroutine(instance.IE_Success());
            }
        }
        else
       if (List_EmptyAnswer.Count == 0)
        {
            
            instance.StartCoroutine(instance.IE_Success());

        }
    }

    /// <summary>
    /// Shows a tip when the input is an open answer spelled backwards, e.g. "CBA" against "ABC". It
    /// checks every slot, so it can fire once per matching answer.
    /// </summary>
    public void CheckDiandao(string input)
    {
        foreach (var v in List_EmptyAnswer)
        {
            if (input.Length == v.Answer.Length)
            {
                bool boo = true;
                for (int i =0; i < v.Answer.Length; i++)
                {
                    boo &= v.Answer[v.Answer.Length - i - 1].Equals(input[i]);
                }

                if (boo==true)
                {
                    instance.ShowTip("反过来连试试看呐!");
                }

            }
        }
    }

    public Image ConnectWordsImg;
    public Image Img_ConnectLetter;
    public Sprite[] ConnectBoardSp;
    List<Image> List_ConnectLetter = new List<Image>();
    int _combo;
    float _comboCD;
    public Image Img_ComboBoard;
    public Image Img_Combo;
    public Transform Tran_ExtraWordsLight;
    /// <summary>
    /// Flies a copy of the connect board, with the extra-word sprite, toward the extra-words area.
    /// It rises and flattens, then follows curvySpline2 while shrinking to zero, and is destroyed
    /// at the end.
    /// </summary>
    void CollectExtraWords()
    {
        Image _c = Instantiate(this.ConnectWordsImg, this.ConnectWordsImg.transform.position, Quaternion.identity);
        _c.overrideSprite = ConnectBoardSp[3];
        _c.transform.SetParent(this.transform);
        _c.transform.DOLocalMoveY(4, 0.3f);
        _c.transform.DOScale(new Vector3(1, 0.01f, 1)*0.8f, 0.3f).SetEase(Ease.InCirc).OnComplete(() =>
        {
            _c.transform.DOScale(new Vector3(1, 0.01f, 1) * 1, 0.6f).OnComplete(() =>
            {
                _c.transform.DOPath(curvySpline2.GetApproximation(), 0.6f);
                _c.transform.DOScale(Vector3.zero, 0.6f).OnComplete(() =>
                {
                    Destroy(_c.gameObject);
                });
            });
        });
    }

    /// <summary>
    /// Stops play and the guide at once, then waits 1.2 s before clearing the shared lists. It
    /// waits another 0.5 s before opening the success screen.
    /// </summary>
    IEnumerator IE_Success()
    {
        CloseGuide();
        Bo_Playing = false;
        yield return new WaitForSeconds(1.2f);
        GameRecovery();
        bonuswordsScene.ClearWords();
        List_Btn_Letter.Clear();
        List_EmptyAnswer.Clear();
        yield return new WaitForSeconds(0.5f);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Success);
        if (BuildLvid.Equals("3_3") && PlayerPrefs.GetInt("RateUs", 0) == 0)
        {
        }
    }

    /// <summary>
    /// Keeps a pool of letter images that only grows to the word's length. Extra images are hidden
    /// instead of destroyed: with 5 pooled and a 3-letter word, 3 show and 2 hide.
    /// </summary>
    public void CheckCurrentWords()
    {
        if (CurrentWords.Length == 0)
        {
            ConnectWordsImg.gameObject.SetActive(false);
            ConnectWordsImg.overrideSprite = null;
        }
        else
        {
            for (int i = CurrentWords.Length - List_ConnectLetter.Count, j = 0; j < i; j++)
            {
                Image _img = Instantiate(Img_ConnectLetter, ConnectWordsImg.transform.position, Quaternion.identity);
                _img.transform.SetParent(ConnectWordsImg.transform);
                List_ConnectLetter.Add(_img);
            }
            for (int i = 0; i < List_ConnectLetter.Count; i++)
            {
                if (i < CurrentWords.Length)
                {
                    List_ConnectLetter[i].GetComponentInChildren<Text>().text = CurrentWords.Substring(i, 1);
                    List_ConnectLetter[i].gameObject.SetActive(true);
                }
                else
                {
                    List_ConnectLetter[i].gameObject.SetActive(false);
                }
            }

            ConnectWordsImg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Colours the board for the word being connected using the same rules as CheckAnswer. Sprite 0
    /// is a new answer, 1 is not a word, 2 is an answer already found, and 3 is a bonus or extra
    /// word. The minimum-length tip does not stop the check.
    /// </summary>
    public void CheckCurrentWordsImg()
    {
        if (CurrentWords.Length <= 1)
        {
            return;
        }

        if (CurrentWords.Length < CurrentGameData.MinLength)
        {
            ShowTip("择一关最少的词语需要" + CurrentGameData.MinLength + "个字哦!");

        }
        if (!CurrentGameData.Answers.Contains(CurrentWords))
        {
            if (DataManager.LevelType.Equals("B") && !DailyScene.Bo_DailyChallenge)
            {
                if (CurrentGameData.Bonuswords.Contains(CurrentWords))
                {
                    if (PlayerPrefs.GetInt("ExtraConnectLevel" + CurrentLevel + CurrentWords, 0) == 0)
                    {
                        ConnectWordsImg.overrideSprite = ConnectBoardSp[3];
                    }
                    else
                    {
                        ConnectWordsImg.overrideSprite = ConnectBoardSp[3];

                        ShowTip("你已经找到这个额外词语啦!");
                    }

                }
                else
                {
                    ConnectWordsImg.overrideSprite = ConnectBoardSp[1];

                }
            }
            else if (PlayerPrefs.HasKey("Extra" + CurrentWords))
            {
                if (PlayerPrefs.GetInt("Extra" + CurrentWords) == 0)
                {
                    ConnectWordsImg.overrideSprite = ConnectBoardSp[3];
                }
                else
                {
                    ConnectWordsImg.overrideSprite = ConnectBoardSp[3];

                    ShowTip("你已经找到这个额外词语啦!");
                }

            }
            else
            {
                ConnectWordsImg.overrideSprite = ConnectBoardSp[1];
            }
        }
        else
        {
            foreach (var v in List_EmptyAnswer)
            {
                if (CurrentWords == v.Answer)
                {
                    ConnectWordsImg.overrideSprite = ConnectBoardSp[0];
                    
                    return;
                }
            }

            ShowTip("你已经找到这个词语啦!");
            ConnectWordsImg.overrideSprite = ConnectBoardSp[2];
        }
    }

    /// <summary>
    /// Restarts the tip: it fades in over 0.5 s, holds for 0.8 s and fades out over 0.5 s; a new
    /// tip kills any fade still running.
    /// </summary>
    public void ShowTip(string _str)
    {
        Tran_Tip.GetComponent<CanvasGroup>().DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
        Text_Tip.text = _str;
        Tran_Tip.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() =>
        {
            Tran_Tip.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetDelay(0.8f);
        });
    }

    /// <summary>
    /// Starts a daily round with a zero score and the tip prompt visible.
    /// </summary>
    void DailyInit()
    {
        DailyScene.DailyScore = 0;
        DailyTipObj.SetActive(true);
        CheckDailyScore();
    }

    public void CheckDailyScore()
    {
        // Both the text and the fill are capped at the target, e.g. 130 of 100 shows "100/100"
        // with a full bar.
        Text_DailyScore.text = Mathf.Min(DailyScene.DailyScore, DailyScene.DailyTargetScore) + "/" + DailyScene.DailyTargetScore;
        Img_DailyScore.fillAmount = Mathf.Min(1f, (float)DailyScene.DailyScore / (float)DailyScene.DailyTargetScore);
    }

    /// <summary>
    /// Every scored word refreshes the 3-second window. The combo image shows from the second word,
    /// and the board behind it from the fourth. The sprite index is combo - 2 capped at 3, so
    /// combos of 5 or more reuse the last sprite.
    /// </summary>
    void ShowCombo()
    {
        _comboCD = 3;
        _combo += 1;
        if (_combo < 2)
        {
            return;
        }

        if (_combo < 4)
        {
            Img_ComboBoard.enabled = false;
        }
        else
        {
            Img_ComboBoard.enabled = true;
        }

        Img_Combo.sprite = Sp_Combo[Mathf.Clamp(_combo-2, 0, 3)];
        Img_Combo.SetNativeSize();
        ComboAnim.Stop();
        ComboAnim.Play();
    }

    /// <summary>
    /// Pops a coin in at the given spot and flies it to the gold counter; the 5 gold are added only
    /// when it arrives.
    /// </summary>
    public void GetGoldEffect(Vector3 _pos)
    {
        Transform _t = Instantiate(Tran_Gold, _pos, Quaternion.identity);
        _t.SetParent(Tran_GoldEffect);
        _t.DOScale(Vector3.one, 0.5f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack).OnComplete(() =>
        {
            _t.DOMove(Tran_Gold.position, 0.5f).OnComplete(() =>
            {
                GameManager.Gold += 5;
                Destroy(_t.gameObject);
            }).SetDelay(0.2f);
        });
    }

    /// <summary>
    /// The daily score display updates when the effect reaches its target, not when the score
    /// changes.
    /// </summary>
    public void AddScoreEffect(Vector3 _pos)
    {
        _pos.z = -0.1f;
        Transform _t = Instantiate(Tran_ScoreEffect, _pos, Quaternion.identity);
        _t.SetParent(Tran_GoldEffect);
        _t.GetComponent<ParticleSystem>().Play();
        _t.DOLocalMove(new Vector3(0f,5.3f,-0.1f), 0.5f).OnComplete(() =>
        {
            CheckDailyScore();
            Destroy(_t.gameObject);   
        });
    }

    public void CheckExtraWordsNum()
    {
        // The extra-words light turns on once 10 or more extra words are held.
        Tran_ExtraWordsLight.gameObject.SetActive(ExtraWordsScene.CurrentNum >= 10);
    }

    /// <summary>
    /// These open-screen handlers do nothing when the level is over or not being played.
    /// </summary>
    public void OpenFreeGold()
    {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing)
        {
            return;
        }

        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
    }

    public void OpenMenu()
    {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing)
        {
            return;
        }

        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Menu);
    }

    public void OpenShop()
    {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing)
        {
            return;
        }

        if (DailyScene.Bo_DailyChallenge)
        {
            AudioManager.PlaySound(5);
            SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
        }
        else
        {
            AudioManager.PlaySound(5);
            SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
        }
    }

    public void OpenExtraWords()
    {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing)
        {
            return;
        }

        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.ExtraWords);
    }

    /// <summary>
    /// A hint costs 120 gold unless isFree. Without enough gold it only offers the free-gold screen
    /// when a rewarded ad is ready. It marks b_TipOpen if the first free hint has not been used. A
    /// paid or free hint is shown on the first open answer slot.
    /// </summary>
    public void Tip(bool isFree = false)
    {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing)
        {
            return;
        }

        if (GameManager.Gold < 120 && isFree == false)
        {
            AudioManager.PlaySound(5);
            if (b_firstFreeTip == true) 
            {
                b_TipOpen = true;
            }
            if (TJAds.RewardReady(new TJAds.Param()))
                SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);

            return;
        }

        TipAnim.Stop();
        TipAnim.Play();

        TJGsa.Param param = new TJGsa.Param();
        param.id = "hint";
        param.dic.Add("levelId", CurrentLevel);
        TJGsa.Event(param);

        GameManager.Gold -= isFree ? 0 : 120;
        AudioManager.PlaySound(2);

        if (DailyScene.Bo_DailyChallenge && DailyTipObj.activeSelf)
        {
            DailyTipObj.SetActive(false);
        }

        List_EmptyAnswer[0].ShowTip();
    }

    private int reorderCount = 0;
    public static bool Bo_isReorder = false;
    public static Action Act_Reorder;
    /// <summary>
    /// Refused while a reorder is still running, outside play, or while a word is being connected.
    /// </summary>
    public void Reorder()
    {
        if (Bo_isReorder || !Bo_Playing || !string.IsNullOrEmpty(CurrentWords))
        {
            return;
        }

        AudioManager.PlaySound(7);
        List_LetterPos.Clear();
        Bo_isReorder = true;
        // The lock lasts 0.9 s, longer than the 0.5 s spin, so taps during the spin are ignored.
        StartCoroutine(MyFunction.DelayDo(() =>{ Bo_isReorder = false; }, 0.9f));
        Act_Reorder();
        float _v = 0;
        // Tweens a value from 0 to 1 and turns the tile ring by -360 times it, one full turn in
        // 0.5 s.
        DOTween.To(() =>
        {
            return _v;
        },
        x =>
        {
            _v = x;
        }
        , 1, 0.5f)
        .OnUpdate(() =>
        {
            DateSetting.SetLocalEulerAnglesZ(LettersGroup, _v * -360);
        });
        reorderCount++;

        // Only the third reorder in a level sets the reorder flag and offers the free-gold screen
        // if a rewarded ad is ready.
        if (reorderCount == 3)
        {
            FreeTipTipScene.isReorder = true;
            if (TJAds.RewardReady(new TJAds.Param()))
                SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
        }
    }

    private static System.Action jh;

    private static int isFirst;

    /// <summary>
    /// Creates the curvy spline segment.
    /// </summary>
    public static void AddCurvySplineSegment(Vector3 position)
    {
        // Each call replaces the trailing pointer point: the old one is destroyed, a fixed point
        // is added at the tile and recorded, and a new trailing point is added at the same spot
        // for LateUpdate to move.
        if (curvySpline == null)
        {
            curvySpline = GameObject.Find("SplineOuter").GetComponent<CurvySpline>();
        }
        if (mouseSplineSegment != null)
        {
            Destroy(mouseSplineSegment.gameObject);
        }
        CurvySplineSegment newSegment = curvySpline.Add();
        newSegment.transform.SetParent(curvySpline.transform);
        newSegment.transform.position = position;
        List_Curvy.Add(newSegment);
        mouseSplineSegment = curvySpline.Add();
        mouseSplineSegment.transform.SetParent(curvySpline.transform);
        mouseSplineSegment.transform.position = position;
    }

     public static void RemoveCurvySplineSegment()
    {
        // Removes only the last fixed point; the trailing pointer point is left in place.
        if (List_Curvy.Count == 0 || List_Curvy[List_Curvy.Count - 1].gameObject == null)
        {
            return;
        }
        Destroy(List_Curvy[List_Curvy.Count - 1].gameObject);
        List_Curvy.RemoveAt(List_Curvy.Count - 1);
    }

}
