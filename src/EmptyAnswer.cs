/*
 * Builds one answer word out of Empty slots, one per character, and registers the word in
 * GameScene.List_EmptyAnswer. ShowAnswer awards daily points or saves the level reward flag,
 * reveals every slot, then drops the word from that list and asks GameScene to check for success.
 * ShowTip reveals slots one at a time. A GameRecovery event shrinks and destroys the word.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EmptyAnswer : MonoBehaviour
{
    public string Answer;
    public Empty Pref_Empty;
    public bool Bo_Reward;
    private List<Empty> List_Empty = new List<Empty>();
    
    /// <summary>
    /// Daily-challenge points by answer length: 2 letters give 15, 3 give 20, 4 give 25, 5 give 35,
    /// 6 give 55, any other length 0.
    /// </summary>
    private int DailyScore
    {
        get
        {
            switch (Answer.Length)
            {
                case 2: return 15;
                case 3: return 20;
                case 4: return 25;
                case 5: return 35;
                case 6: return 55;
            }
            return 0;
        }
    }

    void Awake()
    {
        GameScene.GameRecovery += Recovery;
    }

    private void Recovery()
    {
        // Unsubscribes first so a later GameRecovery event does not reach this object during its
        // 0.5 s shrink or after it is destroyed.
        GameScene.GameRecovery -= Recovery;
        transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    public void RecoveryImme()
    {
        GameScene.GameRecovery -= Recovery;
        Destroy(gameObject);
    }

    public void Set(string _answer, int _length, bool _reward = false)
    {
        Answer = _answer;
        Bo_Reward = _reward;
        for (int i = 0; i < _answer.Length; i++)
        {
            Empty tEmpty = Instantiate(Pref_Empty, Pref_Empty.transform.position, Quaternion.identity);
            tEmpty.transform.SetParent(transform, false);
            tEmpty.Set(Answer.Substring(i,1), _reward);
            List_Empty.Add(tEmpty);
        }
        GameScene.List_EmptyAnswer.Add(this);
        if (DailyScene.Bo_DailyChallenge)
        {
            // Mathf.Lerp clamps t to 0..1, so length 2 keeps scale 1 and spacing 0.2, 4 gives
            // 0.875 and 0.15, and 6 or more gives 0.75 and 0.1.
            transform.localScale = Vector3.one * Mathf.Lerp(1f, 0.75f, (_length - 2) / 4f);
            GetComponent<HorizontalLayoutGroup>().spacing= Mathf.Lerp(0.2f, 0.1f, (_length - 2) / 4f);
        }
    }

    public void ShowAnswer()
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            DailyScene.DailyScore += DailyScore;
        }
        else if(Bo_Reward)
        {
            PlayerPrefs.SetInt("LevelReward" + GameScene.CurrentLevel, 1);
        }
        gameObject.SetActive(true);
        StartCoroutine(IE_ShowAnswer());
        // The word leaves GameScene.List_EmptyAnswer before GameScene.CheckSuccess runs.
        GameScene.List_EmptyAnswer.Remove(this);
        GameScene.CheckSuccess();
    }

    public void ShowTip()
    {
        gameObject.SetActive(true);
        // Checks every slot except the last and tips the first unrevealed one; once those are all
        // shown, the whole word is revealed instead, e.g. for three letters the third tip calls
        // ShowAnswer.
        for (int i = 0; i < List_Empty.Count-1; i++)
        {
            if (!List_Empty[i].Img_Word.enabled)
            {
                CheckSR();
                List_Empty[i].ShowTip();
                return;
            }
        }
        ShowAnswer();
    }
    IEnumerator IE_ShowAnswer()
    {
        CheckSR();
        foreach (var item in List_Empty)
        {
            item.ShowAnswer();
        }
        yield return 0.01f;
    }

    private void CheckSR()
    {
        if (!DailyScene.Bo_DailyChallenge) return;
        if (GameScene.CurrentGameData.Answers.Length > 3)
        {
            float t_verticalNormalizedPosition = GameScene.instance.SR_Answers.verticalNormalizedPosition;
            float Value = 1 - transform.GetSiblingIndex() / (GameScene.CurrentGameData.Answers.Length - 1.0f);

            if (DailyScene.Bo_DailyChallenge)
            {
                Value = 0;
            }

            // DOTween animates a local float over 0.2 s and each update copies it into the scroll
            // rect; the target is 0 because the method only continues in daily-challenge mode.
            DOTween.To(() => t_verticalNormalizedPosition,
                x => t_verticalNormalizedPosition = x, Value,
                0.2f).OnUpdate(() =>
            {
                GameScene.instance.SR_Answers.verticalNormalizedPosition = t_verticalNormalizedPosition;
            });
        }
    }
}
