/*
 * Extends Dictionary with mList, which keeps keys in insertion order. Hiding versions of Add,
 * Remove, the indexer, ContainsKey and Clear keep the list in step, but only when they are called
 * through the DictionaryEx type.
 */
using System.Collections.Generic;

public class DictionaryEx<TKey, TValue> : Dictionary<TKey, TValue>
{
    public List<TKey> mList = new List<TKey>();
    public void Add(TKey tkey, TValue tvalue)
    {
        // The base Add runs first, so a duplicate key throws before mList changes.
        base.Add(tkey, tvalue);
        mList.Add(tkey);
    }
    public bool Remove(TKey tkey)
    {
        mList.Remove(tkey);
        return base.Remove(tkey);
    }
    public new TValue this[TKey tkey]
    {
        get
        {
            return base[tkey];
        }
        set
        {
            if (ContainsKey(tkey))
            {
                base[tkey] = value;
            }
            else
            {
                Add(tkey, value);
            }
        }
    }
    public bool ContainsKey(TKey tkey)
    {
        // Looks the key up with a linear search of mList.
        return mList.Contains(tkey);
    }

    public new void Clear()
    {
        mList.Clear();
        base.Clear();
    }
}
