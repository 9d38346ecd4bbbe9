// Stand-in for the publisher SDK's analytics service (TJGsa): each report is written through
// Debug.Log instead of being sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TJGsa
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic = new Dictionary<string, string>();

        public override string ToString()
        {
            return id + string.Concat(dic.Select(kv => " " + kv.Key + "=" + kv.Value));
        }
    }

    public static void LevelStart(Param param) { Debug.Log("TJGsa.LevelStart " + param); }

    public static void Event(Param param) { Debug.Log("TJGsa.Event " + param); }
}
