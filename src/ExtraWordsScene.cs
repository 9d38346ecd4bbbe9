/*
 * Runs the bonus-word panel: a progress bar toward a collection target stored in PlayerPrefs, a
 * collect button that trades a full bar for gold, and a list of the bonus words found in the
 * current level. OnLevelCreat clears the list and re-adds each bonus word whose per-level
 * PlayerPrefs flag is 1. AddWord appends one entry and shows the all-found marker once the count
 * reaches the level total. OnLevelCreat, AddWord and ClearWords each return at once when
 * DataManager.LevelType is "A".
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ExtraWordsScene : SceneCtrl
{
    public static int TargetNum = 10;//收集目标
    /// <summary>
    /// Backed by the ExtraWordsCollect PlayerPrefs key, which defaults to 0; every write also calls
    /// GameScene.instance.CheckExtraWordsNum, so GameScene.instance must exist whenever this is
    /// set.
    /// </summary>
    public static int CurrentNum//当前已收集
    {
        get
        {
            return PlayerPrefs.GetInt("ExtraWordsCollect", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ExtraWordsCollect", value);
            GameScene.instance.CheckExtraWordsNum();
        }
    }
    public Text Text_Progress;
    public Text Text_GoldNum;
    public Slider Img_slider;
    public CanvasGroup GetGoldCG;
    public Button Btn_Collect;
    public Transform Tran_Board;
    public RewardEffect rewardeffect;
    public GameObject wordPrefab;
    public GameObject wordsContent;
    public GameObject AllFound;
    public GameObject noExtraWord;
    private List<GameObject> objs = new List<GameObject>();
    /// <summary>
    /// Bonus-word total of the current level, set by OnLevelCreat; AddWord compares the list size
    /// against it.
    /// </summary>
    private int totleCount;
    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        // SetUpdate(true) runs these tweens on unscaled time, so the panel still animates while
        // Time.timeScale is 0.
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate() { gameObject.SetActive(false); });
    }
    void OnEnable()
    {
        // Resetting to 0 on every enable makes CheckProgress animate the bar up from empty.
        Img_slider.value = 0;
        CheckProgress();
    }
    void OnDisable()
    {
        GetGoldCG.DOKill();
        GetGoldCG.transform.DOKill();
        GetGoldCG.alpha = 0;
    }
    void CheckProgress()
    {
        // Example: 7 collected of 10 disables the button, shows 7/10 and tweens the bar to 0.7; 13
        // shows 13/10 and Mathf.Min caps the bar at 1.
        Btn_Collect.interactable = CurrentNum >= TargetNum;
        Text_Progress.text = CurrentNum.ToString() + "/" + TargetNum;
        float start = Img_slider.value;
        // Tweens a local copy from the slider's current value over 1 second and copies it into the
        // slider on each update.
        DOTween.To(() => start, x => start = x, Mathf.Min(1, (float)CurrentNum / TargetNum), 1).OnUpdate(delegate () { Img_slider.value = start; });
        Text_GoldNum.text = "30";
    }
    public void Close()
    {
        AudioManager.PlaySound(AudioManager.Audio.Click2);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ExtraWords);
    }
    public void Help()
    {
        AudioManager.PlaySound(AudioManager.Audio.ClickMid);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
    }
    public void GetReward()//收集按钮
    {
        // Taps on a bar that is not yet full do nothing.
        if (CurrentNum < TargetNum)
        {
            return;
        }
        AudioManager.PlaySound(AudioManager.Audio.ClickMid);
        // The setter stores the new count and notifies GameScene; for example, 12 becomes 2, and
        // CheckProgress then redraws 2/10 and disables the button.
        CurrentNum -= 10;
        rewardeffect.ShowAnim(30);
        GameManager.Gold += 30;
        CheckProgress();
    }
    public void OpenBonousWordPanel()
    {
    }

    /// <summary>
    /// 当有关卡生成时 重置objs 重新生成额外的单词
    /// </summary>
    /// <param name="data"></param>
    public void OnLevelCreat(GameData data)
    {
        if (DataManager.LevelType.Equals("A"))
            return;
        // Old entries are destroyed first so words from the previous level do not stay in the
        // list.
        ClearWords();
        // A null or empty list shows the noExtraWord placeholder and adds no entries.
        if (data.Bonuswords == null || data.Bonuswords.Count == 0)
        {
            noExtraWord.SetActive(true);
            return;
        }
        noExtraWord.SetActive(false);
        totleCount = data.Bonuswords.Count;
        for (int i = 0; i < data.Bonuswords.Count; i++)
        {
            // Flag key is ExtraConnectLevel plus the level plus the word; for example, level 5 and
            // word cat read ExtraConnectLevel5cat, and only a stored 1 re-adds the word.
            if (PlayerPrefs.GetInt("ExtraConnectLevel" + GameScene.CurrentLevel + data.Bonuswords[i], 0) == 1) AddWord(data.Bonuswords[i]);
        }
    }
    public void AddWord(string word)
    {
        if (DataManager.LevelType.Equals("A"))
            return;
        // The clone is parented under wordsContent and then activated, so it shows even if the
        // prefab is stored inactive.
        GameObject instance = GameObject.Instantiate(wordPrefab, wordsContent.transform) as GameObject;
        instance.SetActive(true);
        instance.GetComponentInChildren<Text>().text = word.ToUpper();
        objs.Add(instance);
        // Example: the third entry of a 3-word level shows AllFound.
        AllFound.SetActive(objs.Count == totleCount);
    }
    public void ClearWords()
    {
        if (DataManager.LevelType.Equals("A"))
            return;
        AllFound.SetActive(false);
        if (objs != null)
        {
            foreach (var item in objs)
            {
                GameObject.Destroy(item);
            }
            objs.Clear();
        }

    }
}
