/*
 * Holds a static key-to-prefab table built by Init from the paired prefabs and keys arrays. Awake
 * records the instance. New instantiates a prefab by key after adding the ".prefab" suffix.
 */
using System.Collections;
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public const string FileName = "PrefabList";
    public const string Filter = "prefab";
    static Hashtable Prefabs = new Hashtable();
    public static PrefabManager Instance;
    public GameObject[] prefabs;
    public string[] keys;
    void Awake()
    {
        Instance = this;
    }
    public void Init()
    {
        for (int i = 0; i < prefabs.Length; i++)
        {
            // keys[i] pairs with prefabs[i], and a repeated key keeps the later prefab.
            Prefabs[keys[i]] = prefabs[i];
        }
    }
    public static GameObject[] GetAll()
    {
        GameObject[] All = new GameObject[Prefabs.Count];
        int j = 0;
        foreach (GameObject prefab in Prefabs.Values)
        {
            All[j++] = prefab;
        }
        return All;
    }

    public static GameObject Load(string key)
    {
        // A missing key gives null, because Hashtable returns null for absent keys.
        return (GameObject)Prefabs[key];
    }
    public static GameObject New(string key)
    {
        return Instantiate(Load(key + "." + Filter));
    }
}
