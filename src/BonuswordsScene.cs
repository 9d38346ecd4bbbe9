/*
 * Lists the bonus words of the current level that have been found, one row per word, and turns on
 * AllFound once the row count reaches the level's bonus word count. OnLevelCreat clears old rows,
 * stores that count in totleCount and re-adds each word whose saved flag is 1. AddWord also adds
 * single words one at a time. All three methods return at once when DataManager.LevelType equals
 * "A".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BonuswordsScene : SceneCtrl
{
    public Transform Tran_Board;
    public GameObject wordPrefab;
    public GameObject wordsContent;
    public GameObject AllFound;
    private int totleCount;

    public override void OpenScene()
    {
        gameObject.SetActive(true);
        Tran_Board.localScale = Vector3.zero;
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetEase(Ease.OutBack).SetUpdate(true);
        // Killing CG's tweens first stops a close fade that is still running, so its OnComplete
        // cannot deactivate the panel while it is being reopened.
        CG.DOKill();
        CG.alpha = 0f;
        CG.DOFade(1f, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
    }
    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetUpdate(true);
        CG.DOFade(0f, 0.2f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);

        });
    }
    private void OnEnable()
    {

    }

    public void Close()
    {
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Bonuswords);
    }



    List<GameObject> objs = new List<GameObject>();
    public void OnLevelCreat(GameData data)
    {
        Debug.Log("DataManager.LevelType:" + DataManager.LevelType);
        if (DataManager.LevelType.Equals("A"))
        {
            return;
        }
        ClearWords();
        // A null or empty list returns after the clear, so totleCount keeps the previous level's
        // value.
        if (data.Bonuswords == null || data.Bonuswords.Count == 0)
        {          
            return;
        }
        this.totleCount = data.Bonuswords.Count;
        for (int i = 0; i < data.Bonuswords.Count; i++)
        {
            // The key is "ExtraConnectLevel" joined with the word. For example, 5 bonus words with
            // 2 flags at 1 give 2 rows, and AllFound stays off.
            if (PlayerPrefs.GetInt("ExtraConnectLevel"+ data.Bonuswords[i],0)==1)
            {
                AddWord(data.Bonuswords[i]);
            }            
        }
    }

    public void AddWord(string word)
    {
        if (DataManager.LevelType.Equals("A"))
        {
            return;
        }
        GameObject go = Instantiate(wordPrefab, wordsContent.transform);
        go.SetActive(true);
        go.GetComponentInChildren<Text>().text = word.ToUpper();
        objs.Add(go);
        // This counts rows, not distinct words, so a word added twice counts twice. With
        // totleCount 5, a fourth row leaves AllFound off and a fifth turns it on.
        AllFound.SetActive(objs.Count == this.totleCount);
    }

    public void ClearWords()
    {

        if (DataManager.LevelType.Equals("A"))
        {
            return;
        }
        AllFound.SetActive(false);
        if (objs!=null)
        {
            foreach (var item in objs)
            {
                Destroy(item);
            }
            objs.Clear();
        }
    }


}
