/*
 * Loads level definitions from tab-separated text assets in Resources into static lists, and looks
 * them up by id. Each GameData registers itself in List_GameData or List_DailyGameData from its
 * Set method, so an object on which Set is never called is left out of every lookup. Init must run
 * before GetGameData and before anything that reads Arry_ExtraWords. Running Init again appends a
 * second copy of every row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
    public string LvID;
    public string[] Letters;
    public string[] Answers;
    public List<string> Bonuswords;
    /// <summary>
    /// Lowered by Set to the length of the shortest answer; for example, the answers "cat" and
    /// "cart" give 3. It stays at 100 when there are no answers.
    /// </summary>
    public int MinLength = 100;
    public void Set(string _id, string[] _letters, string[] _answers)
    {
        LvID = _id;
        Letters = _letters;
        Answers = _answers;
        DataManager.List_GameData.Add(this);
        for (int i = 0; i < _answers.Length; i++)
        {
            if (MinLength > _answers[i].Length)
            {
                MinLength = _answers[i].Length;
            }
        }
    }
    /// <summary>
    /// The row fields are id, letters, answers and bonus words, and each list is split on ';'.
    /// Empty bonus entries are dropped, so "apple;;pear" gives two words and an empty field gives
    /// none.
    /// </summary>
    public void Set(string _id, string[] _letters, string[] _answers, string[] _bonuswords)
    {
        LvID = _id;
        Letters = _letters;
        Answers = _answers;
        Bonuswords = new List<string>();
        if (_bonuswords != null && _bonuswords.Length > 0)
        {
            for (int i = 0; i < _bonuswords.Length; i++)
            {
                if (!string.IsNullOrEmpty(_bonuswords[i]))
                {
                    Bonuswords.Add(_bonuswords[i]);
                }
            }
        }
        DataManager.List_GameData.Add(this);
        for (int i = 0; i < _answers.Length; i++)
        {
            if (MinLength > _answers[i].Length)
            {
                MinLength = _answers[i].Length;
            }
        }
    }

    /// <summary>
    /// Lowercases the caller's arrays in place before storing them, so the stored arrays and the
    /// passed ones are the same objects.
    /// </summary>
    public void SetDaily(string _id, string[] _letters, string[] _answers)
    {
        for (int i = 0; i < _letters.Length; i++)
        {
            _letters[i] = _letters[i].ToLower();
        }
        for (int i = 0; i < _answers.Length; i++)
        {
            _answers[i] = _answers[i].ToLower();
            if (MinLength > _answers[i].Length)
            {
                MinLength = _answers[i].Length;
            }
        }
        LvID = _id;
        Letters = _letters;
        Answers = _answers;
        DataManager.List_DailyGameData.Add(this);
    }
}

public class DataManager
{
    public static List<GameData> List_GameData = new List<GameData>();
    public static List<GameData> List_DailyGameData = new List<GameData>();

    public static string[] Arry_ExtraWords;

    public static void Init()
    {
        // LevelType is fixed to "B", so this is the branch that runs.
        if (LevelType.Equals("B"))
        {
            TextAsset theText = Resources.Load("ConnectWordsGameData", typeof(TextAsset)) as TextAsset;
            string[] lines = theText.text.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    GameData _gamedate = new GameData();
                    string[] arr = line.Split(new char[] { '\t' });
                    // Splitting on '\n' leaves a trailing '\r' from CRLF files on the last field,
                    // which is why only the last field is trimmed.
                    _gamedate.Set(arr[0], arr[1].ToLower().Split(new char[] { ';' }), arr[2].ToLower().Split(new char[] { ';' }), arr[3].ToLower().TrimEnd(new char[] { '\r' }).Split(new char[] { ';' }));
                }
            }
        }
        else
        {
            TextAsset theText = Resources.Load("WordsGameData", typeof(TextAsset)) as TextAsset;
            string[] lines = theText.text.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                if (line.Equals("key  letters answers"))
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(line))
                {
                    GameData _gamedate = new GameData();
                    string[] arr = line.Split(new char[] { '\t' });
                    Debug.Log(line);
                    _gamedate.Set(arr[0], arr[1].Split(new char[] { ';' }), arr[2].TrimEnd(new char[] { '\r' }).Split(new char[] { ';' }));
                }
            }
        }
        // Daily levels are loaded after the main ones whichever branch ran.
        TextAsset theText1 = Resources.Load("WordsDailyGameData", typeof(TextAsset)) as TextAsset;
        string[] lines1 = theText1.text.Split(new char[] { '\n' });
        foreach (string line in lines1)
        {
            if (!string.IsNullOrEmpty(line))
            {
                GameData _gamedate = new GameData();
                string[] arr = line.Split(new char[] { '\t' });
                _gamedate.SetDaily(arr[0], arr[1].Split(new char[] { ';' }), arr[2].TrimEnd(new char[] { '\r' }).Split(new char[] { ';' }));
            }
        }
        TextAsset theText2 = Resources.Load("ExtraWords", typeof(TextAsset)) as TextAsset;
        // These lines keep any '\r'; GameManager trims it when it reads them.
        Arry_ExtraWords = theText2.text.Split(new char[] { '\n' });
    }

    /// <summary>
    /// Scans the list picked by the daily flag from start to end. The first matching id wins, and
    /// null means there is no such level.
    /// </summary>
    public static GameData GetGameData(string _id)
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            foreach (GameData data in List_DailyGameData)
            {
                if (data.LvID == _id)
                {
                    return data;
                }
            }
        }
        else
        {
            foreach (GameData data in List_GameData)
            {
                if (data.LvID == _id)
                {
                    return data;
                }
            }
        }
        return null;
    }

    public static string LevelType
    {
        get
        {
            return "B";
        }
    }
    public static List<string> temp = new List<string>();
    static void Check()
    {
    }
}
