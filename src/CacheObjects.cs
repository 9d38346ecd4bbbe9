/*
 * Keeps use counts for loaded assets and for the instances made from them, and wraps object
 * pooling. PushCache registers an asset under a name with one use. Instantiate of a registered
 * asset links the new instance to that asset's CacheInfo and adds a use. Destroying or despawning
 * the instance through this class removes the link and drops a use through PopCache, which
 * releases the entry when the uses reach zero. Forever entries, added by PushForeverCache, are
 * skipped by PopCache and kept by ClearAllCache. The counts stay right only if instances are
 * created and removed through these methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class CacheObjects
{
    public static Transform debuggerRoot = null;
    /// <summary>
    /// Counts destroys of tracked instances and goes back to 0 every DestroyMax destroys.
    /// </summary>
    public static int miDestroyCount = 0;
    private const int DestroyMax = 450;
    /// <summary>
    /// Keyed by the lowercased name, because PushForeverCache lowercases it, so a lookup needs the
    /// lowercase form.
    /// </summary>
    private static Dictionary<string, CacheObjects.CacheInfo> mForeverCacheMaps = new Dictionary<string, CacheObjects.CacheInfo>();
    /// <summary>
    /// Keyed by the name exactly as it was given to PushCache.
    /// </summary>
    private static DictionaryEx<string, CacheObjects.CacheInfo> mDynamicCacheMaps = new DictionaryEx<string, CacheObjects.CacheInfo>();
    /// <summary>
    /// Maps an asset to its entry. Only dynamic entries are added here, and PushForeverCache
    /// removes any asset it takes over.
    /// </summary>
    private static Dictionary<Object, CacheObjects.CacheInfo> mCacheMaps = new Dictionary<Object, CacheObjects.CacheInfo>();
    /// <summary>
    /// Maps a live instance to the entry of the asset it was made from. Instantiate fills it, and
    /// destroying or despawning the instance here empties it.
    /// </summary>
    private static Dictionary<Object, CacheObjects.CacheInfo> mObjToCacheMaps = new Dictionary<Object, CacheObjects.CacheInfo>();

    public static Object InstantiateWithPool(Object o, Vector3 postion = default(Vector3), Quaternion rotation = default(Quaternion))
    {
        if (o != null)
        {
            GameObject prefab = o as GameObject;
            if (prefab != null)
            {
                // Read before spawning, so the returned instance is set back to the prefab's own
                // scale whatever scale it was spawned with.
                Vector3 prefabScale = prefab.transform.localScale;
                Transform transform = PoolManagerUtils.dynamicUnitPool.Spawn(prefab.transform, postion, rotation);
                if (transform != null)
                {
                    // Activates the instance in case it comes back from the pool inactive.
                    if (!transform.gameObject.activeInHierarchy)
                    {
                        transform.gameObject.SetActive(true);
                    }
                    transform.localScale = prefabScale;
                    return transform.gameObject;
                }
            }
        }
        return null;
    }

    public static Object InstantiateWithPool(string poolName, Object o, Vector3 postion = default(Vector3), Quaternion rotation = default(Quaternion))
    {
        if (o != null)
        {
            GameObject prefab = o as GameObject;
            if (prefab != null)
            {
                // Builds the pool from this prefab the first time a name is seen; later calls with
                // the same name do not pass the prefab to the pool again.
                if (!PoolManagerUtils.HasPool(poolName))
                {
                    PoolManagerUtils.CreatePrefabPool(poolName, prefab, false, 20, 0);
                }
                Vector3 prefabScale = prefab.transform.localScale;
                GameObject go = PoolManagerUtils.PopPrefab(poolName);
                if (go != null)
                {
                    // The transform is set after popping, because PopPrefab takes only the pool
                    // name.
                    go.transform.position = postion;
                    go.transform.rotation = rotation;
                    go.transform.localScale = prefabScale;
                    return go;
                }
            }
        }
        return null;
    }

    public static Object Instantiate(Object o, Vector3 postion = default(Vector3), Quaternion rotation = default(Quaternion))
    {
        if (o != null)
        {
            GameObject obj = Object.Instantiate(o, postion, rotation) as GameObject;
            // Only instances of assets registered by PushCache are tracked; any other instance is
            // just activated.
            if (mCacheMaps.ContainsKey(o))
            {
                if (obj != null)
                {
                    CacheObjects.CacheInfo cacheInfo = mCacheMaps[o];
                    // Links the instance to its asset's entry and adds a use, so the asset stays
                    // counted while the instance lives.
                    mObjToCacheMaps.Add(obj, cacheInfo);
                    cacheInfo.AddUseTime();
                    if (!obj.activeInHierarchy)
                    {
                        obj.SetActive(true);
                    }
                }
            }
            else if (obj != null && !obj.activeInHierarchy)
            {
                obj.SetActive(true);
            }

            return obj;

        }
        return null;
    }

    /// <summary>
    /// Detaches the object from its parent, drops its cache use, then hands it back to the shared
    /// pool under the pool's transform.
    /// </summary>
    public static void DestoryPoolObject(GameObject o)
    {
        if (o != null)
        {
            ModelReset(o);
            RemoveCache(o);
            PoolManagerUtils.dynamicUnitPool.Despawn(o.transform, PoolManagerUtils.dynamicUnitPool.transform);
        }
    }

    public static void DestoryPoolObject(string poolName, GameObject o)
    {
        if (o != null)
        {
            ModelReset(o);
            RemoveCache(o);
            if (PoolManagerUtils.HasPool(poolName))
            {
                PoolManagerUtils.PushPrefab(poolName, o);
            }
            else
            {
                // With no such pool, the object is destroyed outright, including its cache
                // bookkeeping.
                DestoryObject(o);
            }
        }
    }

    /// <summary>
    /// For a GameObject, the links of its child instances are removed first, and Unity then
    /// destroys the children along with the parent. DestroyCache destroys tracked objects itself,
    /// and untracked ones fall through to a plain Object.Destroy.
    /// </summary>
    public static void DestoryObject(Object go)
    {
        if (go == null)
        {
            return;
        }
        GameObject gameObject = go as GameObject;
        if (gameObject != null)
        {
            DestroyObjectTree(gameObject);
            if (!DestroyCache(go))
            {
                Object.Destroy(go);
            }
        }
        else if (!DestroyCache(go))
        {
            Object.Destroy(go);
        }
    }

    private static void ModelReset(GameObject o)
    {
        if (o.transform.parent != null)
        {
            o.transform.parent = null;
        }
    }

    private static void DestroyObjectTree(GameObject go)
    {
        int childCount = go.transform.childCount;
        // Recurses depth first, so the links of every descendant are dropped, not only those of
        // direct children.
        for (int i = childCount - 1; i >= 0; i--)
        {
            Transform child = go.transform.GetChild(i);
            if (child.childCount != 0)
            {
                DestroyObjectTree(child.gameObject);
            }
            RemoveCache(child.gameObject);
        }
    }

    /// <summary>
    /// Drops one use of the source asset and forgets the instance without destroying it. If the
    /// entry was already released, its o is null and PopCache returns at once.
    /// </summary>
    private static void RemoveCache(Object go)
    {
        CacheObjects.CacheInfo val = null;
        if (mObjToCacheMaps.ContainsKey(go))
        {
            val = mObjToCacheMaps[go];
            CacheObjects.PopCache(val.o, false);
            mObjToCacheMaps.Remove(go);
        }
    }

    /// <summary>
    /// Same bookkeeping as RemoveCache, plus destroying the object. It returns false for untracked
    /// objects so that the caller destroys them. For example, the 450th tracked destroy resets the
    /// counter to 0 and calls Resources.UnloadUnusedAssets.
    /// </summary>
    private static bool DestroyCache(Object go)
    {
        CacheObjects.CacheInfo val = null;
        if (mObjToCacheMaps.ContainsKey(go))
        {
            val = mObjToCacheMaps[go];
            CacheObjects.PopCache(val.o, false);
            mObjToCacheMaps.Remove(go);
            Object.Destroy(go);
            CacheObjects.miDestroyCount++;
            if (CacheObjects.miDestroyCount >= DestroyMax)
            {
                CacheObjects.miDestroyCount = 0;
                Resources.UnloadUnusedAssets();
            }
            return true;
        }
        return false;
    }

    public static void PushForeverCache(string strName, Object o)
    {
        if (o == null)
        {
            return;
        }
        // The name is lowercased here but not in PushCache, so the dynamic removal below finds a
        // dynamic entry only if it was pushed under the lowercase name.
        strName = strName.ToLower();
        // A name that is already held forever is left as it is, even when a different object is
        // passed.
        if (!mForeverCacheMaps.ContainsKey(strName))
        {
            if (mDynamicCacheMaps.ContainsKey(strName))
            {
                mDynamicCacheMaps.Remove(strName);
            }
            if (mCacheMaps.ContainsKey(o))
            {
                mCacheMaps.Remove(o);
            }
            CacheObjects.CacheInfo cacheInfo = new CacheObjects.CacheInfo(strName, true);
            cacheInfo.o = o;
            mForeverCacheMaps.Add(strName, cacheInfo);
        }
    }

    /// <summary>
    /// A dynamic entry wins over a forever entry with the same name; the result is null if neither
    /// map has the name.
    /// </summary>
    public static CacheObjects.CacheInfo GetObjectCacheInfo(string strName)
    {
        CacheObjects.CacheInfo item;
        if (mDynamicCacheMaps.TryGetValue(strName, out item))
            return item;
        if (mForeverCacheMaps.TryGetValue(strName, out item))
            return item;
        return null;
    }

    public static bool PushCache(string strName, Object o)
    {
        // TextAssets are not cached; false tells the caller that nothing was stored.
        if (o == null || o is TextAsset)
        {
            return false;
        }
        if (!mDynamicCacheMaps.ContainsKey(strName))
        {
            CacheObjects.CacheInfo cacheInfo = new CacheObjects.CacheInfo(strName, false);
            cacheInfo.o = o;
            cacheInfo.AddUseTime();
            // A new entry starts at one use, which stands for the caller's own load.
            mDynamicCacheMaps[strName] = cacheInfo;
            if (!mCacheMaps.ContainsKey(o))
            {
                mCacheMaps.Add(o, cacheInfo);
            }
            else
            {
                // The asset is already tracked under another name. The new name gets its own
                // entry, but Instantiate keeps counting against the first one.
                LogSystem.Log("has the Same cache" + strName);
            }
        }
        else
        {
            // The name is already present, so nothing changes, yet the method still returns true.
            LogSystem.Log("PushCache:" + strName);
        }
        return true;
    }


    /// <summary>
    /// With isDestroy, the count is zeroed so the entry is released at once whatever its uses;
    /// otherwise one use is dropped. For example, an entry at 2 uses goes to 1 and stays. At 1 it
    /// goes to 0, and the asset key and the name entry are removed and o is cleared.
    /// </summary>
    public static void PopCache(Object o, bool isDestroy = false)
    {
        if (o == null)
        {
            return;
        }
        if (mCacheMaps.ContainsKey(o))
        {
            CacheObjects.CacheInfo cacheInfo = mCacheMaps[o];
            if (cacheInfo == null)
            {
                return;
            }
            // Forever entries are never counted down or released.
            if (mForeverCacheMaps.ContainsValue(cacheInfo))
            {
                return;
            }
            if (isDestroy)
            {
                cacheInfo.ZeroClear();
            }
            else
            {
                cacheInfo.DelUseTime();
            }
            if (cacheInfo.UseTimes <= 0)
            {
                if (cacheInfo.o != null)
                {
                    mCacheMaps.Remove(cacheInfo.o);
                    cacheInfo.o = null;
                    cacheInfo.Release();
                }
                mDynamicCacheMaps.Remove(cacheInfo.strFileName);
            }
        }
    }

    public static void ClearAllCache()
    {
        // The keys are copied first because PopCache removes items from mCacheMaps, and changing a
        // Dictionary while enumerating it throws.
        List<Object> resRefList = new List<Object>();
        resRefList.AddRange(mCacheMaps.Keys);
        int iCount = resRefList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            PopCache(resRefList[i], true);
        }
        // Forever entries are kept. Only dynamic names, asset keys and instance links are wiped,
        // which leaves any live instances untracked.
        mDynamicCacheMaps.Clear();
        mCacheMaps.Clear();
        mObjToCacheMaps.Clear();
    }

    public class CacheInfo
    {
        public string strFileName = string.Empty;
        public Object o;
        /// <summary>
        /// Counts the loads and live instances that hold the asset. PopCache treats zero or less as
        /// released.
        /// </summary>
        private int iUseTimes = 0;

        public CacheInfo(string fileName, bool isForeverCache = false)
        {
            this.strFileName = fileName;
            this.iUseTimes = 0;
        }

        public int UseTimes
        {
            get
            {
                return this.iUseTimes;
            }
        }

        public void AddUseTime()
        {
            this.iUseTimes += 1;
        }

        public void DelUseTime()
        {
            this.iUseTimes -= 1;
        }

        public void ZeroClear()
        {
            this.iUseTimes = 0;
        }

        /// <summary>
        /// Clears only the reference; unloading the asset itself is left to Unity.
        /// </summary>
        public void Release()
        {
            this.o = null;
        }
    }

    public static void Print()
    {
        // Logs each name with its use count appended directly, so "hero" with 2 uses prints as
        // "hero2".
        foreach (var item in mDynamicCacheMaps)
        {
            LogSystem.Log(item.Key + item.Value.UseTimes);
        }
    }
}
