/*
 * Pairs a word with the number of hints used on it.
 */
using UnityEngine;

public class WordsRecord
{
    public string Words;
    public int TipNum;//此单词的提示次数
}
