/*
 * Lays out a level's answer words as a crossword and exports the levels that fit to XML. Create
 * anchors the longest answer horizontally at the origin. Each other word then crosses an already
 * placed word through CheckBind, whose overlap test reads the same static words list. Only when
 * every word is placed does CreatGameobjs spawn one prefab per letter and the level join
 * canCrossData, which CreateXML sorts and writes.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class LevelCreater : MonoBehaviour
{
	public GameObject prefab;
	public List<GameObject> level = new List<GameObject> ();
	public List<LevelData> canCrossData = new List<LevelData>();
	/// <summary>
	/// Static so the nested Words methods can test a candidate against every word of the current
	/// level.
	/// </summary>
	public static List<Words> words = new List<Words>();

	void Start ()
	{
		
	}

	void Update ()
	{
		
	}

	public void Create (LevelData data)
	{
		foreach(var v in level){
			Destroy(v);
		}
		words.Clear();
		for (int i = 0; i < data.answers.Count; i++) {
			words.Add (new Words (data.answers [i]));
		}

		// The strict comparison keeps the first of several equally long answers. With no answers,
		// startWord stays null and the assignment below throws.
		int count = 0;
		Words startWord = null;
		foreach(var v in words){
			if(count < v.letters.Length){
				startWord = v;
				count = v.letters.Length;
			}
		}
		startWord.inited = true;
		startWord.startPos = Vector2.zero;
		startWord.ish = true;
		// This is one pass in list order, so a word that could only cross a word placed later in
		// this pass stays unplaced and fails the done check.
		for(int i=0;i<words.Count;i++){
			if(words[i].inited)
				continue;
			for(int j=0;j<words.Count;j++){
				if(words[i] != words[j] && words[i].CheckBind(words[j]))
					break;
			}
		}

		bool done = true;
		for(int i=0;i<words.Count;i++){
			done &= words[i].inited;
		}
		// Letter objects are built only when every word found a place; such a level crosses and
		// goes on the list that CreateXML exports.
		if(done){
			CreatGameobjs();
			canCrossData.Add(data);
		}
	}

	public void CreateXML () {
		// The document is written only if this file already exists, and it replaces the file's
		// content.
		string filepath = Application.dataPath + @"/test2.xml";
		if( File.Exists( filepath ) ){
			XmlDocument xmlDoc = new XmlDocument();

			XmlElement objects = xmlDoc.CreateElement("objects");
			// Orders by level number plus random jitter of 0 to 4, drawn once per level, so nearby
			// levels may trade places. Ids are then renumbered from 1 in that order.
			var jitter = new Dictionary<LevelData, int>();
			foreach(var element in canCrossData)
				jitter[element] = int.Parse(element.level) + Random.Range(0,5);
			// List.Sort is not stable, so levels with equal jittered keys may land in either
			// order.
			canCrossData.Sort((x,y)=>{
				var a = jitter[x];
				var b = jitter[y];
				if(a < b)
					return -1;
				else if(a > b)
					return 1;
				return 0;
			});
			int index = 1;
			foreach(var element in canCrossData){
				XmlElement levelNode = xmlDoc.CreateElement("level");
				levelNode.SetAttribute("id", index.ToString());
				objects.AppendChild( levelNode );

				levelNode.SetAttribute("letters", element.BuildLettersInfo());
				objects.AppendChild( levelNode );

				levelNode.SetAttribute("answers", element.BuildAnswersInfo());
				objects.AppendChild( levelNode );

				levelNode.SetAttribute("bonuswords", element.BuildBonuswordsInfo());
				objects.AppendChild( levelNode );
				index++;
			}
			xmlDoc.AppendChild( objects );
			xmlDoc.Save( filepath );                
		}
	}

	public void CreatGameobjs(){
		for (int i = 0; i < words.Count; i++) {
			for(int j=0;j<words[i].letters.Length;j++){
				// Letters sit on a 40-unit grid, with horizontal words stepping right and vertical
				// ones stepping down. A vertical word at startPos (2,1) puts its second letter at
				// (2,0)*40 = (80,0).
				var go = Instantiate (prefab, transform);
				level.Add (go);
				go.GetComponentInChildren<Text> ().text = words [i].letters [j] + string.Empty;
				go.SetActive (true);
				if (words [i].ish) {
					(go.transform as RectTransform).anchoredPosition = (words [i].startPos + Vector2.right * j) * 40;
				} else {
					(go.transform as RectTransform).anchoredPosition = (words [i].startPos + Vector2.down * j) *40;
				}
			}
			
		}
	}

	#region 小类
	public class Words
	{
		public string letters;
		public Vector2 startPos;
		public Dictionary<int,Words> binded;
		public bool inited;
		public bool ish;

		public Words (string s)
		{
			letters = s;
			binded = new Dictionary<int, Words> ();
			inited = false;
		}

		/// <summary>
		/// Target must already be placed and hold fewer than two crossings, and a shared letter is
		/// used only if its target index and both neighbours are free. The word runs perpendicular,
		/// with its letter j on target's letter i: target horizontal at (0,0), i = 2 and j = 1 give
		/// startPos (2,0) - (0,-1) = (2,1). Bindings are recorded first so the overlap test ignores
		/// the shared cell, and they are undone on a clash.
		/// </summary>
		public bool CheckBind (Words target)
		{
			if (target.binded.Count >= 2) {
				return false;
			}
			if (!target.inited)
				return false;
			for (int i = 0; i < target.letters.Length; i++) {
				for(int j=0;j<letters.Length;j++){
					if (target.letters [i].Equals (letters [j])
						&& !target.binded.ContainsKey (i)
						&& !target.binded.ContainsKey (i - 1)
						&& !target.binded.ContainsKey (i + 1)
						&& target.binded.Count < target.letters.Length) {
						ish = !target.ish;
						if (ish) {
							if (target.ish) {
								startPos = target.startPos + Vector2.right * i - Vector2.right * j;
							} else {
								startPos = target.startPos + Vector2.down * i - Vector2.right * j;
							}
						} else {
							if (target.ish) {
								startPos = target.startPos + Vector2.right * i - Vector2.down * j;
							} else {
								startPos = target.startPos + Vector2.down * i - Vector2.down * j;
							}
						}
						target.binded.Add (i, this);
						binded.Add (j, target);
						if (CheckHaveDuplicate ()) {
							target.binded.Remove (i);
							binded.Remove (j);
						} else {
							inited = true;
							return true;
						}

					}
				}
			}
			return false;
		}

		/// <summary>
		/// True if any cell of this word, at its current startPos and orientation, lands on a cell
		/// of a placed word that it does not cross.
		/// </summary>
		public bool CheckHaveDuplicate ()
		{
			for (int i = 0; i < words.Count; i++) {
				if (words [i].inited) {
					for (int j = 0; j < letters.Length; j++) {
						if (ish) {
							if (CheckInOthers (startPos + (Vector2.right * j), words [i])) {
								return true;
							}
						} else if (CheckInOthers (startPos + (Vector2.down * j), words [i])) {
							return true;
						}
					}
				}
			}
			return false;
		}

		public bool CheckInOthers (Vector2 v2, Words target)
		{
			if (!target.binded.ContainsValue (this)) {
				for (int i = 0; i < target.letters.Length; i++) {
					if (target.ish) {
						if ((target.startPos + Vector2.right * i).Equals (v2)) {
							return true;
						}
					} else {
						if ((target.startPos + Vector2.down * i).Equals (v2)) {
							return true;
						}
					}
				}
			}
			return false;
		}
	}
	#endregion
}
