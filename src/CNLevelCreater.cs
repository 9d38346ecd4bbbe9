/*
 * Generates Chinese word-puzzle levels in the editor and writes them to a text file. Start loads a
 * filter list and tab-separated word lists, then sorts the unfiltered words into lists by length
 * (two, three or four characters). Two coroutines then run side by side and share outPutString.
 * RandomAnswer builds puzzles around four-character keys and RandomAnswer2 around three-character
 * keys. Each puzzle has related words found by Get3 or Get2, a letter pool made from their
 * characters, and extra two-character words from GetTotle. Whichever coroutine finishes second
 * calls Print, which saves every collected line at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CNLevelCreater : MonoBehaviour
{
    /// <summary>
    /// Source word lists; each asset's text is split on tab characters, so every tab-separated
    /// entry counts as one word.
    /// </summary>
    public List<TextAsset> cnText;
    public TextAsset Filtertext;
    public string[] cnList;
    /// <summary>
    /// Number of tries each coroutine makes; a rejected try still uses up an iteration, so fewer
    /// than 2 × AnswerCount puzzle lines may be written.
    /// </summary>
    public int AnswerCount;

    /// <summary>
    /// Unfiltered words of exactly two, three and four characters: count2 feeds GetTotle, count3
    /// feeds Get3 and Get2, count4 supplies RandomAnswer's keys. Duplicates are kept, so a word
    /// listed twice is twice as likely to be drawn.
    /// </summary>
    public List<string> count2;
    public List<string> count3;
    public List<string> count4;
    public List<string> totle;

    public List<string> Filter;

    /// <summary>
    /// Each coroutine sets its own flag when done; Print runs only after both are set, so the file
    /// is written once, by whichever finishes last.
    /// </summary>
    private bool end1 = false;
    private bool end2 = false;

    /// <summary>
    /// Finished puzzle lines, each as letters, a tab, then answers, with ';' between items on both
    /// sides.
    /// </summary>
    private List<string> outPutString;

    // Use this for initialization
    void Start()
    {
        end1 = end2 = false;
        // Each line of the filter asset is one excluded word; '\r' is dropped, so CRLF files match
        // words too.
        var flit = Filtertext.text.Replace("\r", string.Empty).Split('\n');
        // Duplicates are dropped so each filter word is stored once.
        Filter = new List<string>();
        for (int i = 0; i < flit.Length; i++)
        {
            if (!Filter.Contains(flit[i]))
            {
                Filter.Add(flit[i]);
            }
        }
        outPutString = new List<string>();
        totle = new List<string>();
        count2 = new List<string>();
        count3 = new List<string>();
        count4 = new List<string>();
        foreach (var p in cnText)
        {
            // cnList is overwritten for each asset, so after Start it holds only the last asset's
            // entries.
            cnList = p.text.Split('\t');
            for (int i = 0; i < cnList.Length; i++)
            {
                if (!Filter.Contains(cnList[i]))
                {
                    totle.Add(cnList[i]);
                }
                // Length counts string characters, so words are bucketed by character count;
                // entries of any other length go only to totle.
                if (cnList[i].Length == 2 && !Filter.Contains(cnList[i]))
                {
                    count2.Add(cnList[i]);
                }
                else if (cnList[i].Length == 3 && !Filter.Contains(cnList[i]))
                {
                    count3.Add(cnList[i]);
                }
                else if (cnList[i].Length == 4 && !Filter.Contains(cnList[i]))
                {
                    count4.Add(cnList[i]);
                }
            }
        }
        // Both coroutines run interleaved on the main thread, each waiting 0.1 s per iteration, so
        // their lines end up mixed in outPutString in the order they are produced.
        StartCoroutine(RandomAnswer());
        StartCoroutine(RandomAnswer2());
    }

    /// <summary>
    /// Builds puzzles around four-character keys: the key's related three-character words come from
    /// Get3, all characters form a letter pool, and GetTotle adds two-character words from that
    /// pool.
    /// </summary>
    public IEnumerator RandomAnswer()
    {
        for (int i = 0; i < AnswerCount; i++)
        {
            yield return new WaitForSeconds(0.1f);
            // count4 must hold at least one word; integer Random.Range excludes its upper bound,
            // so the index is otherwise always valid.
            var answer4 = count4[UnityEngine.Random.Range(0, count4.Count)];
            var result = Get3(answer4);
            // The key goes last, so its letters enter the pool after those of the related words.
            result.Add(answer4);
            var totleChar = string.Empty;
            string totleCharOutPut = string.Empty;
            for (int j = 0; j < result.Count; j++)
            {
                List<string> templine = new List<string>();
                for (int k = 0; k < result[j].Length; k++)
                {
                    // A character already in the pool is added again only if it repeats within the
                    // current word. Example words "ab", "bc", "bb": a and b are added, then c,
                    // then the second b of "bb", giving pool "abcb" and output "a;b;c;b".
                    if (!totleChar.Contains(result[j][k] + string.Empty) || templine.Contains(result[j][k] + string.Empty))
                    {
                        totleChar += result[j][k];
                        if (string.IsNullOrEmpty(totleCharOutPut))
                        {
                            totleCharOutPut += result[j][k];
                        }
                        else
                        {
                            totleCharOutPut = totleCharOutPut + ";" + result[j][k];
                        }
                    }
                    templine.Add(result[j][k] + string.Empty);
                }
            }

            // Accept only when Get3 found one to three words, i.e. two to four entries including
            // the key.
            if (result.Count > 1 && result.Count < 5)
            {
                Debug.Log("4Index:" + i + ":" + "true");
                // GetTotle appends two-character words to this same list, so they follow the key
                // in the answers.
                result = GetTotle(totleChar, result);
                var outstr = string.Empty;
                for (int j = 0; j < result.Count; j++)
                {
                    if (string.IsNullOrEmpty(outstr))
                    {
                        outstr += result[j];
                    }
                    else
                    {
                        outstr = outstr + ";" + result[j];
                    }
                }
                // '\t' is a char, and adding it to a string inserts a tab between letters and
                // answers.
                outPutString.Add(totleCharOutPut + '\t' + outstr);

            }
            else
            {
                Debug.Log("4Index:" + i + ":" + "false");
            }
        }

        end1 = true;
        if (end1 && end2)
        {
            Print();
        }
    }

    /// <summary>
    /// Same pipeline for three-character keys from count3, except that the related words come at
    /// random from Get3 or from Get2.
    /// </summary>
    public IEnumerator RandomAnswer2()
    {
        for (int i = 0; i < AnswerCount; i++)
        {
            yield return new WaitForSeconds(0.1f);
            var answer4 = count3[UnityEngine.Random.Range(0, count3.Count)];
            List<string> result;

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                // Both searches scan count3, which contains the key itself, so the key may already
                // be in result; the check below keeps it from being listed twice.
                result = Get3(answer4);
            }
            else
            {
                result = Get2(answer4);
            }
            if (!result.Contains(answer4))
            {
                result.Add(answer4);
            }
            var totleChar = string.Empty;
            string totleCharOutPut = string.Empty;
            for (int j = 0; j < result.Count; j++)
            {
                List<string> templine = new List<string>();
                for (int k = 0; k < result[j].Length; k++)
                {
                    if (!totleChar.Contains(result[j][k] + string.Empty) || templine.Contains(result[j][k] + string.Empty))
                    {
                        totleChar += result[j][k];
                        if (string.IsNullOrEmpty(totleCharOutPut))
                        {
                            totleCharOutPut += result[j][k];
                        }
                        else
                        {
                            totleCharOutPut = totleCharOutPut + ";" + result[j][k];
                        }
                    }
                    templine.Add(result[j][k] + string.Empty);
                }
            }

            // Needs at least two words besides the key and at most four entries in total.
            if (result.Count > 2 && result.Count < 5)
            {
                Debug.Log("3Index:" + i + ":" + "true");
                result = GetTotle(totleChar, result);
                var outstr = string.Empty;
                for (int j = 0; j < result.Count; j++)
                {
                    if (string.IsNullOrEmpty(outstr))
                    {
                        outstr += result[j];
                    }
                    else
                    {
                        outstr = outstr + ";" + result[j];
                    }
                }
                outPutString.Add(totleCharOutPut + '\t' + outstr);

            }
            else
            {
                Debug.Log("3Index:" + i + ":" + "false");
            }
        }

        end2 = true;
        if (end1 && end2)
        {
            Print();
        }
    }
    /// <summary>
    /// Over 100 random tries, picks two characters from different positions of answer and collects
    /// every count3 word containing both, each word once, in the order found. answer needs at least
    /// two characters. The result is not capped, so callers check its size.
    /// </summary>
    public List<string> Get3(string answer)
    {
        List<string> m_result = new List<string>();
        for (int i = 0; i < 100; i++)
        {
            string resline = answer;
            int r1 = UnityEngine.Random.Range(0, resline.Length);
            char c1 = resline[r1];
            // Removing the first pick before drawing the second guarantees different positions;
            // the two characters can still be equal if answer repeats one.
            resline = resline.Remove(r1, 1);
            int r2 = UnityEngine.Random.Range(0, resline.Length);
            char c2 = resline[r2];
            foreach (var item in count3)
            {
                if (item.Contains(c1 + string.Empty) && item.Contains(c2 + string.Empty) && !m_result.Contains(item))
                {
                    m_result.Add(item);
                }
            }
        }

        return m_result;
    }

    /// <summary>
    /// Picks one random character of answer per try and adds count3 words containing it, returning
    /// as soon as two are held; after 100 tries it may return zero or one word.
    /// </summary>
    public List<string> Get2(string answer)
    {
        List<string> m_result = new List<string>();
        for (int i = 0; i < 100; i++)
        {
            string resline = answer;
            int r1 = UnityEngine.Random.Range(0, resline.Length);
            char c1 = resline[r1];
            foreach (var item in count3)
            {
                if (item.Contains(c1 + string.Empty) && !m_result.Contains(item))
                {
                    m_result.Add(item);
                    if (m_result.Count >= 2)
                    {
                        return m_result;
                    }
                }
            }
        }

        return m_result;
    }

    /// <summary>
    /// Appends count2 words to result in place and returns that same list. The first 100 tries pick
    /// two pool characters from distinct positions, the next 100 pick three; a word is added when
    /// it contains every picked character and is not yet listed. answer, the letter pool, needs at
    /// least three characters.
    /// </summary>
    public List<string> GetTotle(string answer, List<string> result)
    {
        for (int i = 0; i < 100; i++)
        {
            string resline = answer;
            int r1 = UnityEngine.Random.Range(0, resline.Length);
            char c1 = resline[r1];
            resline = resline.Remove(r1, 1);
            int r2 = UnityEngine.Random.Range(0, resline.Length);
            char c2 = resline[r2];
            foreach (var item in count2)
            {
                if (item.Contains(c1 + string.Empty) && item.Contains(c2 + string.Empty) && !result.Contains(item))
                {
                    result.Add(item);
                }
            }
        }
        for (int i = 0; i < 100; i++)
        {
            string resline = answer;
            int r1 = UnityEngine.Random.Range(0, resline.Length);
            char c1 = resline[r1];
            resline = resline.Remove(r1, 1);
            int r2 = UnityEngine.Random.Range(0, resline.Length);
            char c2 = resline[r2];
            resline = resline.Remove(r2, 1);
            int r3 = UnityEngine.Random.Range(0, resline.Length);
            char c3 = resline[r3];
            foreach (var item in count2)
            {
                if (item.Contains(c1 + string.Empty) && item.Contains(c2 + string.Empty) && item.Contains(c3 + string.Empty) && !result.Contains(item))
                {
                    result.Add(item);
                }
            }
        }


        return result;
    }

    /// <summary>
    /// Writes a header plus one line per puzzle as UTF-8 to CNLevel.txt under Application.dataPath,
    /// replacing any existing file.
    /// </summary>
    void Print()
    {
        // One slot more than the puzzle count, for the header line.
        string[] ql = new string[outPutString.Count + 1];
        ql[0] = "key  letters answers";

        for (int i = 1; i <= outPutString.Count; i++)
        {
            // Prefix is group_position with five puzzles per group: the 1st puzzle is 1_1, the 5th
            // 1_5, the 6th 2_1. The slot starts null, which += treats as empty.
            ql[i] += ((i - 1) / 5 + 1) + "_" + ((i - 1) % 5 + 1) + '\t' + outPutString[i - 1];
        }
        var dataPath = Application.dataPath + "/CNLevel.txt";
        WriteAllFile(dataPath, ql);

    }

    private void WriteAllFile(string FileName, string[] txt)
    {
        System.IO.File.WriteAllLines(FileName, txt, System.Text.Encoding.UTF8);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
