/*
 * A pop-up where the player designs a level by entering characters, pass words and extra words,
 * then submitting them. OpenScene animates the board in, hooks the three count fields to handlers
 * and resets every field. Each handler shows only as many input fields as its count asks for.
 * CloseScene unhooks those handlers and animates the board out. CheckSubmit checks characters,
 * then pass words, then extra words, then that every word and every character match up, and stops
 * at the first problem with a tip. On success it joins the lists into one tab- and
 * semicolon-separated string, posts it in a coroutine and closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CreateLevelScene:SceneCtrl
{

    /// <summary>
    /// Parent of the character inputs; OnCharactersCountSecected re-fits it through FitChara after
    /// changing which inputs are visible.
    /// </summary>
    public GameObject charaRoot;
    public GameObject passRoot;
    public GameObject ExtraRoot;

    public Transform Tran_Board;

    /// <summary>
    /// Message that fades in and out; ShowTip uses it for every validation error.
    /// </summary>
    public CanvasGroup tip;

    /// <summary>
    /// Pools of input fields: the count fields decide how many of each list are shown and checked,
    /// and CheckSubmit rejects a count larger than the list.
    /// </summary>
    public List<InputField> characters;

    public List<InputField> mainWords; 
    public List<InputField> extraWords; 

    public InputField characterCount;
    public InputField mainWordsCount;
    public InputField extraWordsCount;

    public override void OpenScene()
    {
        // Starts at zero scale and full transparency so the tweens below grow and fade the board
        // in; SetUpdate(true) lets them run even while the time scale is zero.
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.OutQuad);
        
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);

        // These listeners are removed again in CloseScene, so closing and reopening does not add a
        // second copy of each handler.
        characterCount.onValueChange.AddListener(OnCharactersCountSecected);
        mainWordsCount.onValueChange.AddListener(OnMainWordsCountSecected);
        extraWordsCount.onValueChange.AddListener(OnNextraWordsCountSecected);
        // Setting the texts after the listeners are attached lets the handlers show or hide the
        // matching fields whenever the text actually changes.
        characterCount.text = "1";
        mainWordsCount.text = "1";
        extraWordsCount.text = "0";

        // Clears entries from an earlier design, hidden fields included, so raising a count later
        // shows empty boxes.
        for (int i = 0; i < extraWords.Count;i++)
        {
            extraWords[i].text = string.Empty;
        }
        for (int i = 0; i < mainWords.Count;i++)
        {
            mainWords[i].text = string.Empty;
        }
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].text = string.Empty;
        }
        StartCoroutine(FitChara(passRoot));
    }

    public override void CloseScene()
    {
        characterCount.onValueChange.RemoveListener(OnCharactersCountSecected);
        mainWordsCount.onValueChange.RemoveListener(OnMainWordsCountSecected);
        extraWordsCount.onValueChange.RemoveListener(OnNextraWordsCountSecected);

        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        
        // The panel is deactivated only when the fade completes, so the scale-out stays visible
        // until then.
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.OutQuad).OnComplete(delegate { gameObject.SetActive(false); });
    }

    void OnEnable()
    {
        // Hides any tip still showing from the last time the panel was open.
        tip.alpha = 0;
        tip.DOKill();
    }

    public void Close()
    {
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.CreateLevel);
    }

    /// <summary>
    /// Sets the text, kills a running fade, fades in over 0.5 s, then holds for 0.8 s and fades out
    /// over 0.5 s, so a new message cuts off an old one.
    /// </summary>
    public void ShowTip(string s)
    {
        tip.GetComponentInChildren<Text>().text = s;
        tip.alpha = 0;
        tip.DOKill();
        tip.DOFade(1, 0.5f).OnComplete(delegate {
            tip.DOFade(0, 0.5f).SetDelay(0.8f);
        });
    }

    /// <summary>
    /// Reads the count field itself rather than the passed value and falls back to 1 on non-numeric
    /// text. It then activates the first N character fields: "3" shows characters[0] to [2], zero
    /// or less hides all of them, and a count above the list size shows all.
    /// </summary>
    public void OnCharactersCountSecected(string value)
    {
        int iGetValue = 0;

        if (int.TryParse(characterCount.text, out iGetValue))
        { 
        }
        else
        {
            iGetValue = 1;
            characterCount.text= "1";
        }

        for (int i=0;i<characters.Count;i++)
        {
            characters[i].gameObject.SetActive(iGetValue > i);
        }
        StartCoroutine(FitChara(charaRoot));
    }
    /// <summary>
    /// Forces a layout refresh by toggling Image components across frames. It marks child 1 and obj
    /// dirty, waits for the end of the frame, then toggles obj's Image and, a frame later, its
    /// parent's. Requires obj, its child at index 1 and its parent to each carry an Image.
    /// </summary>
    IEnumerator FitChara(GameObject obj)
    {
        obj.transform.GetChild(1).GetComponent<Image>().SetLayoutDirty();
        obj.GetComponent<Image>().enabled = false;
        obj.GetComponent<Image>().SetLayoutDirty();
        yield return new WaitForEndOfFrame();
        obj.GetComponent<Image>().enabled = true;
        // Yielding an int just waits one frame.
        yield return 1;
        obj.GetComponent<Image>().enabled = false;
        obj.GetComponent<Image>().enabled = true;
        yield return 1;
        obj.transform.parent.GetComponent<Image>().enabled = false;
        obj.transform.parent.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Same pattern as the character count: fallback 1, then show the first N pass-word fields.
    /// </summary>
    public void OnMainWordsCountSecected(string value)
    {
        int iGetValue = 0;

        if (int.TryParse(mainWordsCount.text, out iGetValue))
        {
        }
        else
        {
            iGetValue = 1;
            mainWordsCount.text =  "1" ;
        }

        for (int i = 0; i < mainWords.Count; i++)
        {
            mainWords[i].gameObject.SetActive(iGetValue > i);
        }

        StartCoroutine(FitChara(passRoot));
    }


    /// <summary>
    /// Unlike the other two counts, non-numeric text falls back to 0, so no extra-word fields need
    /// to be shown.
    /// </summary>
    public void OnNextraWordsCountSecected(string value)
    {
        int iGetValue = 0;
        if (int.TryParse(extraWordsCount.text, out iGetValue))
        {
        }
        else
        {
            iGetValue = 0;
            extraWordsCount.text = "0";
        }

        for (int i = 0; i < extraWords.Count; i++)
        {
            extraWords[i].gameObject.SetActive(iGetValue > i);
        }

        StartCoroutine(FitChara(ExtraRoot));
    }

    /// <summary>
    /// Rebuilt on each CheckSubmit call and read afterwards by checkInLIst.
    /// </summary>
    List<string> charastring;
    List<string> passWordString;
    List<string> extraWordString;
    public void CheckSubmit()
    {
        charastring = new List<string>();
        passWordString = new List<string>();
        extraWordString = new List<string>();
        int iGetValue = 0;
        // Counts are parsed again here: a non-number, or a count above the field list, rejects the
        // submission. Zero or a negative count passes and adds no entries.
        if (int.TryParse(characterCount.text, out iGetValue) && iGetValue <= characters.Count)
        {
            for (int i = 0; i < iGetValue;i++)
            {
                if(string.IsNullOrEmpty(characters[i].text))
                {
                    ShowTip("汉字还有没有没输入的哦～");
                    return ;
                }
                charastring.Add(characters[i].text);
            }
        }
        else
        {
            ShowTip("汉字个数错误");
            return ;
        }

        if (int.TryParse(mainWordsCount.text, out iGetValue) && iGetValue <= mainWords.Count)
        {
            for (int i = 0; i < iGetValue; i++)
            {
                if (string.IsNullOrEmpty(mainWords[i].text))
                {
                    ShowTip("过关词语还有没有没输入的哦～");
                    return;
                }
                // Duplicates are compared by exact text in the order the fields are read, so the
                // second of two equal pass words is rejected.
                if (passWordString.Contains(mainWords[i].text))
                {
                    ShowTip("过关词语(" + mainWords[i].text + ")重复了哦～");
                    return;
                }
                passWordString.Add(mainWords[i].text);
            }
        }
        else
        {
            ShowTip("过关词语个数错误");
            return;
        }

        if (int.TryParse(extraWordsCount.text, out iGetValue) && iGetValue <= extraWords.Count)
        {
            for (int i = 0; i < iGetValue; i++)
            {
                if (string.IsNullOrEmpty(extraWords[i].text))
                {
                    ShowTip("额外词语还有没有没输入的哦～");
                    return;
                }

                if (extraWordString.Contains(extraWords[i].text))
                {
                    ShowTip("额外词语(" + extraWords[i].text + ")重复了哦～");
                    return;
                }
                // An extra word may not repeat a pass word, so the two lists never overlap.
                if (passWordString.Contains(extraWords[i].text))
                {
                    ShowTip("额外词语(" + extraWords[i].text + ")在过关词语中已经有了哦～");
                    return;
                }
  
                extraWordString.Add(extraWords[i].text);
            }
        }
        else
        {
            ShowTip("额外词语个数错误");
            return;
        }

        // Each character of every word must equal one whole character entry; word[i]+string.Empty
        // turns the char into a string for the lookup. So entries 天 and 地 accept the word 天地, and
        // an entry longer than one character never matches here.
        foreach(var word in passWordString)
        {
            for(int i = 0; i < word.Length;i++)
            {
                if(!charastring.Contains(word[i]+string.Empty))
                {
                    ShowTip("通关词语(" + word + ")中的(" + word[i] + ")在给到的汉字中没有找到");
                    return;
                }
            }
        }
        foreach (var word in extraWordString)
        {
            for (int i = 0; i < word.Length; i++)
            {
                if (!charastring.Contains(word[i]+ string.Empty))
                {
                    ShowTip("额外词语(" + word + ")中的(" + word[i] + ")在给到的汉字中没有找到");
                    return;
                }
            }
        }

        // Reverse check: each entered character must occur as a substring in at least one pass or
        // extra word.
        foreach(var chara in charastring)
        {
            if(!checkInLIst(chara))
            {
                ShowTip("输入的汉字("+chara+")在答案中没有用到～");

                return;
            }
        }


        Debug.Log("Success");
        // Joins with ';' and no trailing separator, so [AB, CD] gives "AB;CD". Relying on an empty
        // P_word to spot the first item works because every entry was checked to be non-empty.
        string P_word= string.Empty;
        for(int i = 0;i< passWordString.Count;i++)
        {
            if(string.IsNullOrEmpty(P_word))
            {
                P_word += passWordString[i] ;
            }
            else
            {
                P_word = P_word+";"+passWordString[i];
            }
        }
        string E_word = string.Empty;
        for (int i = 0; i < extraWordString.Count; i++)
        {
            if (string.IsNullOrEmpty(E_word))
            {
                E_word += extraWordString[i];
            }
            else
            {
                E_word = E_word + ";" + extraWordString[i];
            }
        }
        string P_chara = string.Empty;
        for (int i = 0; i < charastring.Count; i++)
        {
            if (string.IsNullOrEmpty(P_chara))
            {
                P_chara += charastring[i] ;
            }
            else
            {
                P_chara = P_chara + ";" + charastring[i] ;
            }
        }
        // Tab-separated fields in this order: characters, pass words, then extra words only when
        // there are any, e.g. "A;B\tAB" or "A;B;C\tAB\tBC".
        string objStr = string.Empty;
        if (string.IsNullOrEmpty(E_word))
        {
            objStr = P_chara + "\t" + P_word;
        }
        else
        {
            objStr = P_chara + "\t" + P_word +"\t"+ E_word;
        }
        Debug.Log(objStr);
         // The upload runs as a coroutine on this component and the panel starts closing right
         // after it is started.
         StartCoroutine(CreatePostHttpCreatLevel(objStr));

        Close();
        HomeScene.instance.ShowTip("您设计的关卡已经提交审,通过后会在下版本加入到关卡中哦～");

    }

    /// <summary>
    /// Posts the string as form field "info", waits for the reply and only logs its text.
    /// </summary>
    IEnumerator CreatePostHttpCreatLevel(string result)
    {
        WWWForm form = new WWWForm();
        form.AddField("info", result);
        WWW www = new WWW("http://word.example/api/word/levelContent", form.data);
        yield return www;
        Debug.Log(www.text);
    }
    /// <summary>
    /// True when any pass or extra word contains chara; reads the lists filled by the current
    /// CheckSubmit call.
    /// </summary>
    bool checkInLIst(string chara)
    {
        foreach (var word in passWordString)
        {
            if(word.Contains(chara))
            {
                return true;
            }
        }
        foreach (var word in extraWordString)
        {
            if (word.Contains(chara))
            {
                return true;
            }
        }

        return false;
    }
}
