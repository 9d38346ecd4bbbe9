using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按名字（或 PoolKey）缓存同一模板的实例，取出时激活，放回时隐藏并挂在池子下。
/// dynamicUnitPool 按预制体缓存任意物体。
/// </summary>
public static class PoolManagerUtils
{
    /// <summary>
    /// 固定的池子名字
    /// </summary>
    public enum PoolKey
    {
        /// <summary>
        /// 章节列表的格子
        /// </summary>
        ImageRoot,
    }

    /// <summary>
    /// 一个模板的池子
    /// </summary>
    private class PrefabPool
    {
        public GameObject prefab;
        public Transform transform;
        public bool cullDespawned;
        public int cullAbove;
        public List<GameObject> List_Free = new List<GameObject>();
    }

    private static GameObject root;
    private static Dictionary<string, PrefabPool> dic_Pool = new Dictionary<string, PrefabPool>();
    private static SpawnPool _dynamicUnitPool;

    /// <summary>
    /// 按预制体缓存的动态池
    /// </summary>
    public static SpawnPool dynamicUnitPool
    {
        get
        {
            Init();
            return _dynamicUnitPool;
        }
    }

    /// <summary>
    /// 创建池子的根物体和动态池；已经创建过时什么都不做
    /// </summary>
    public static void Init()
    {
        if (root != null)
        {
            return;
        }
        // A destroyed root took its pools and their instances with it.
        dic_Pool.Clear();
        root = new GameObject("PoolManager");
        GameObject dynamicRoot = new GameObject("DynamicUnitPool");
        dynamicRoot.transform.SetParent(root.transform, false);
        _dynamicUnitPool = dynamicRoot.AddComponent<SpawnPool>();
    }

    /// <summary>
    /// 创建池子
    /// </summary>
    /// <param name="key">池子名字</param>
    /// <param name="prefab">模板</param>
    public static void CreatePrefabPool(PoolKey key, GameObject prefab)
    {
        CreatePrefabPool(key.ToString(), prefab, false, 0, 0);
    }

    /// <summary>
    /// 创建池子
    /// </summary>
    /// <param name="poolName">池子名字</param>
    /// <param name="prefab">模板</param>
    /// <param name="cullDespawned">是否限制池子里保留的实例数</param>
    /// <param name="cullAbove">最多保留的实例数，多出的放回时销毁</param>
    /// <param name="preloadAmount">预先创建的实例数</param>
    public static void CreatePrefabPool(string poolName, GameObject prefab, bool cullDespawned, int cullAbove, int preloadAmount)
    {
        if (prefab == null)
        {
            LogSystem.LogError("[PoolManagerUtils] CreatePrefabPool " + poolName + ": prefab is null");
            return;
        }
        Init();
        PrefabPool pool;
        if (dic_Pool.TryGetValue(poolName, out pool))
        {
            if (pool.prefab == prefab)
            {
                return;
            }
            // A new template replaces the pool; the old template's instances are dropped.
            RemovePool(poolName);
        }
        pool = new PrefabPool();
        pool.prefab = prefab;
        pool.cullDespawned = cullDespawned;
        pool.cullAbove = cullAbove;
        GameObject go = new GameObject(poolName);
        go.transform.SetParent(root.transform, false);
        pool.transform = go.transform;
        dic_Pool[poolName] = pool;
        for (int i = 0; i < preloadAmount; i++)
        {
            GameObject obj = Object.Instantiate(prefab, pool.transform);
            obj.SetActive(false);
            pool.List_Free.Add(obj);
        }
    }

    /// <summary>
    /// 是否有这个池子
    /// </summary>
    public static bool HasPool(string poolName)
    {
        PrefabPool pool;
        return GetPool(poolName, out pool);
    }

    /// <summary>
    /// 取出一个实例（激活的）
    /// </summary>
    public static GameObject PopPrefab(PoolKey key)
    {
        return PopPrefab(key.ToString());
    }

    /// <summary>
    /// 取出一个实例（激活的）：有空闲的就复用，否则从模板新建；没有池子返回 null
    /// </summary>
    public static GameObject PopPrefab(string poolName)
    {
        PrefabPool pool;
        if (!GetPool(poolName, out pool))
        {
            LogSystem.LogError("[PoolManagerUtils] PopPrefab: no pool " + poolName);
            return null;
        }
        GameObject go = null;
        while (go == null && pool.List_Free.Count > 0)
        {
            // Instances destroyed while they were out of the pool compare equal to null and are skipped.
            go = pool.List_Free[pool.List_Free.Count - 1];
            pool.List_Free.RemoveAt(pool.List_Free.Count - 1);
        }
        if (go == null)
        {
            go = Object.Instantiate(pool.prefab, pool.transform);
        }
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// 放回池子
    /// </summary>
    public static void PushPrefab(PoolKey key, GameObject go)
    {
        PushPrefab(key.ToString(), go);
    }

    /// <summary>
    /// 放回池子：隐藏并挂在池子下；没有池子时销毁
    /// </summary>
    public static void PushPrefab(string poolName, GameObject go)
    {
        if (go == null)
        {
            return;
        }
        PrefabPool pool;
        if (!GetPool(poolName, out pool))
        {
            LogSystem.LogError("[PoolManagerUtils] PushPrefab: no pool " + poolName);
            Object.Destroy(go);
            return;
        }
        if (pool.List_Free.Contains(go))
        {
            return;
        }
        if (pool.cullDespawned && pool.List_Free.Count >= pool.cullAbove)
        {
            Object.Destroy(go);
            return;
        }
        go.SetActive(false);
        go.transform.SetParent(pool.transform, false);
        pool.List_Free.Add(go);
    }

    private static bool GetPool(string poolName, out PrefabPool pool)
    {
        if (poolName != null && dic_Pool.TryGetValue(poolName, out pool))
        {
            // A pool whose object or template was destroyed no longer exists.
            if (pool.transform != null && pool.prefab != null)
            {
                return true;
            }
            RemovePool(poolName);
        }
        pool = null;
        return false;
    }

    private static void RemovePool(string poolName)
    {
        PrefabPool pool = dic_Pool[poolName];
        dic_Pool.Remove(poolName);
        if (pool.transform != null)
        {
            Object.Destroy(pool.transform.gameObject);
        }
    }

    /// <summary>
    /// 按预制体缓存实例的池子
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        private Dictionary<Transform, List<Transform>> dic_Free = new Dictionary<Transform, List<Transform>>();
        private Dictionary<Transform, Transform> dic_Prefab = new Dictionary<Transform, Transform>();

        /// <summary>
        /// 生成：复用这个预制体的空闲实例或新建一个，放在池子下的世界坐标 pos，激活后返回
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (prefab == null)
            {
                return null;
            }
            Transform inst = null;
            List<Transform> list;
            if (dic_Free.TryGetValue(prefab, out list))
            {
                while (inst == null && list.Count > 0)
                {
                    inst = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                }
            }
            if (inst == null)
            {
                inst = Object.Instantiate(prefab, transform);
                dic_Prefab[inst] = prefab;
            }
            else
            {
                inst.SetParent(transform, false);
            }
            // CacheObjects passes default(Quaternion), all zeros, when no rotation is given; that
            // is no rotation at all, so it is read as identity.
            if (rot.x == 0 && rot.y == 0 && rot.z == 0 && rot.w == 0)
            {
                rot = Quaternion.identity;
            }
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>
        /// 回收：隐藏并挂到 parent 下，留给同一预制体再次生成；不是这里生成的直接销毁
        /// </summary>
        public void Despawn(Transform inst, Transform parent)
        {
            if (inst == null)
            {
                return;
            }
            Transform prefab;
            if (!dic_Prefab.TryGetValue(inst, out prefab) || prefab == null)
            {
                dic_Prefab.Remove(inst);
                Object.Destroy(inst.gameObject);
                return;
            }
            List<Transform> list;
            if (!dic_Free.TryGetValue(prefab, out list))
            {
                list = new List<Transform>();
                dic_Free[prefab] = list;
            }
            inst.gameObject.SetActive(false);
            inst.SetParent(parent, false);
            if (!list.Contains(inst))
            {
                list.Add(inst);
            }
        }
    }
}
