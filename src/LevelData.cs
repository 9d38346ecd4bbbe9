/*
 * Holds one level's letters, answer words and bonus words, parsed from one of two text formats,
 * and joins them back into semicolon-separated strings for the XML export. Those strings have the
 * form the three-string constructor reads. A call with three strings binds to that constructor,
 * and the second is chosen only when bonus words are passed.
 */
using System.Collections.Generic;

public class LevelData
{
	public string level;
	public char[] letters;
	public List<string> answers;
	public List<string> bonuswords;
	public string levelTotleInfo;

	/// <summary>
	/// Semicolon-separated input. Empty answers and letter entries are dropped, and each letter
	/// entry keeps only its first character.
	/// </summary>
	public LevelData (string _level, string _letters, string _answers)
	{
		string[] tmp = _answers.Split (';');
		answers = new List<string> ();
		for(int j=0;j<tmp.Length;j++){
			if (!string.IsNullOrEmpty(tmp[j])) {
				answers.Add (tmp [j]);
			};
		}

		tmp = _letters.Split (new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
		letters = new char[tmp.Length];
		for(int j=0;j<tmp.Length;j++){
			if (!string.IsNullOrEmpty(tmp[j])) {
				letters[j] = tmp [j] [0];
			};
		}
		level = _level;
	}

	/// <summary>
	/// Letters are taken as raw characters. Answers and bonus words are split on any of the digits
	/// 1 to 4, and the piece after the last separator is dropped: "CAT1DOG2" splits into CAT, DOG
	/// and an empty tail, giving CAT and DOG. Bonus words lose all spaces and stay null when none
	/// are given.
	/// </summary>
	public LevelData (string _level, string _letters, string _answers, string _bonuswords = "")
	{
		level = _level;
		letters = _letters.ToCharArray ();
		string[] tmp = _answers.Split ("1234".ToCharArray ());
		answers = new List<string> ();
		for(int j=0;j<tmp.Length - 1;j++){
			if (!string.IsNullOrEmpty(tmp[j])) {
				answers.Add (tmp [j]);
			};
		}
		if (!string.IsNullOrEmpty (_bonuswords)) {
			string[] tmpStr = _bonuswords.Replace (" ", string.Empty).Split ("1234".ToCharArray ());
			bonuswords = new List<string> ();
			for (int j = 0; j < tmpStr.Length - 1; j++) {
				if (!string.IsNullOrEmpty (tmpStr [j])) {
					bonuswords.Add (tmpStr [j]);
				};
			}
		}
	}

	public string BuildLettersInfo(){
		string info = string.Empty;
		for(int i=0;i<letters.Length;i++){
			if(string.IsNullOrEmpty(info)){
				info += letters[i];
			}else{
				info = info + ";" + letters[i];
			}
		}
		return info;
	}
	public string BuildAnswersInfo(){
		string info = string.Empty;
		for(int i=0;i<answers.Count;i++){
			if(string.IsNullOrEmpty(info)){
				info += answers[i];
			}else{
				info = info + ";" + answers[i];
			}
		}
		return info;
	}


	/// <summary>
	/// Returns empty when bonuswords is null, which is the case after the semicolon constructor.
	/// </summary>
	public string BuildBonuswordsInfo(){
		string info = string.Empty;
		if (bonuswords == null || bonuswords.Count == 0) {
			return info;
		}
		for(int i=0;i<bonuswords.Count;i++){
			if(string.IsNullOrEmpty(info)){
				info += bonuswords[i];
			}else{
				info = info + ";" + bonuswords[i];
			}
		}
		return info;
	}

	public static List<string> needRemove = new List<string> ();
}
