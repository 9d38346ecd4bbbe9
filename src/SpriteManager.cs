/*
 * Holds a static key-to-sprite table built from the paired sprites and keys arrays. Awake calls
 * Init itself, so lookups work as soon as this component has awakened.
 */
using System.Collections;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    public const string FileName = "SpriteList";
    public const string Filter = "jpg|png";
    static Hashtable Sprites = new Hashtable();
    public static SpriteManager Instance;
    public Sprite[] sprites;
    public string[] keys;
    void Awake()
    {
        Instance = this;
        Init();
    }
    public  void Init()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // keys[i] pairs with sprites[i], and a repeated key keeps the later sprite.
            Sprites[keys[i]] = sprites[i];
        }
    }
    public static Sprite[] GetAll()
    {
        Sprite[] All = new Sprite[Sprites.Count];
        int j = 0;
        foreach (Sprite sprite in Sprites.Values)
        {
            All[j++] = sprite;
        }
        return All;
    }

    public static Sprite Load(string key)
    {
        // A missing key gives null, because Hashtable returns null for absent keys.
        return (Sprite)Sprites[key];
    }
}
