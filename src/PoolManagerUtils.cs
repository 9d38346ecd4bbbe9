/*
 * Pools GameObject instances under a single "PoolManager" root object, in two ways: named pools
 * that each hold one template, and a SpawnPool component that caches instances by the prefab they
 * came from. CreatePrefabPool must run for a name before PopPrefab or PushPrefab use it, since
 * both index dic_Pool directly and an unknown name throws KeyNotFoundException. PopPrefab reuses
 * the most recently pushed free instance, or else instantiates one. PushPrefab deactivates the
 * instance and parents it under its pool, or destroys it when culling is on and the free list is
 * full.
 */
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
        /// <summary>
        /// The template that PopPrefab instantiates when the free list is empty.
        /// </summary>
        public GameObject prefab;
        /// <summary>
        /// The parent of every idle instance, and of the instances PopPrefab creates.
        /// </summary>
        public Transform transform;
        /// <summary>
        /// With culling on, PushPrefab destroys an instance once List_Free already holds cullAbove
        /// items. For example, with cullAbove 2 and two free items, the third push destroys its
        /// object; with cullAbove 0, every push does.
        /// </summary>
        public bool cullDespawned;
        public int cullAbove;
        public List<GameObject> List_Free = new List<GameObject>();
    }

    /// <summary>
    /// Init tests this field to create the root and the dynamic pool only once.
    /// </summary>
    private static GameObject root;
    /// <summary>
    /// Keyed by pool name. The PoolKey overloads use the enum's name, so PoolKey.ImageRoot and the
    /// string "ImageRoot" reach the same pool.
    /// </summary>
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
        root = new GameObject("PoolManager");
        _dynamicUnitPool = new GameObject("DynamicUnitPool").AddComponent<SpawnPool>();
        _dynamicUnitPool.transform.SetParent(root.transform, false);
    }

    public static void CreatePrefabPool(PoolKey key, GameObject prefab)
    {
        // A fixed-key pool has no culling and no preloaded instances.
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
        Init();
        PrefabPool pool = new PrefabPool();
        pool.prefab = prefab;
        pool.cullDespawned = cullDespawned;
        pool.cullAbove = cullAbove;
        pool.transform = new GameObject(poolName).transform;
        pool.transform.SetParent(root.transform, false);
        // A second call with the same name replaces the entry and creates another pool object
        // under the root.
        dic_Pool[poolName] = pool;
        for (int i = 0; i < preloadAmount; i++)
        {
            // Preloaded instances go through PushPrefab, so they start inactive in the free list
            // and are subject to culling.
            PushPrefab(poolName, Object.Instantiate(prefab, pool.transform));
        }
    }

    public static bool HasPool(string poolName)
    {
        return dic_Pool.ContainsKey(poolName);
    }

    public static GameObject PopPrefab(PoolKey key)
    {
        return PopPrefab(key.ToString());
    }

    /// <summary>
    /// 取出一个实例（激活的）：有空闲的就复用，否则从模板新建
    /// </summary>
    public static GameObject PopPrefab(string poolName)
    {
        PrefabPool pool = dic_Pool[poolName];
        GameObject go;
        if (pool.List_Free.Count > 0)
        {
            // Takes the last item, so reuse is last-in, first-out and the removal does not shift
            // the list.
            go = pool.List_Free[pool.List_Free.Count - 1];
            pool.List_Free.RemoveAt(pool.List_Free.Count - 1);
        }
        else
        {
            go = Object.Instantiate(pool.prefab, pool.transform);
        }
        go.SetActive(true);
        return go;
    }

    public static void PushPrefab(PoolKey key, GameObject go)
    {
        PushPrefab(key.ToString(), go);
    }

    /// <summary>
    /// 放回池子：隐藏并挂在池子下
    /// </summary>
    public static void PushPrefab(string poolName, GameObject go)
    {
        PrefabPool pool = dic_Pool[poolName];
        if (pool.cullDespawned && pool.List_Free.Count >= pool.cullAbove)
        {
            Object.Destroy(go);
            return;
        }
        // Deactivated before reparenting, so the object is not shown under the pool.
        go.SetActive(false);
        go.transform.SetParent(pool.transform, false);
        pool.List_Free.Add(go);
    }

    /// <summary>
    /// 按预制体缓存实例的池子
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>
        /// Free instances for each source prefab; Spawn reuses these before it instantiates
        /// anything.
        /// </summary>
        private Dictionary<Transform, List<Transform>> dic_Free = new Dictionary<Transform, List<Transform>>();
        /// <summary>
        /// Maps each instance to its prefab. It is filled only when Spawn instantiates, so Despawn
        /// on an object this pool never created throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Transform, Transform> dic_Prefab = new Dictionary<Transform, Transform>();

        /// <summary>
        /// 生成：复用这个预制体的空闲实例或新建一个，放在池子下的世界坐标 pos，激活后返回
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            List<Transform> list;
            Transform inst;
            if (dic_Free.TryGetValue(prefab, out list) && list.Count > 0)
            {
                inst = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                // A reused instance comes back from wherever Despawn parented it; position and
                // rotation are set in world space right after.
                inst.SetParent(transform, false);
            }
            else
            {
                inst = Object.Instantiate(prefab, transform);
                dic_Prefab[inst] = prefab;
            }
            inst.position = pos;
            // CacheObjects passes default(Quaternion), all zeros, when no rotation is given.
            inst.rotation = rot.w == 0 && rot.x == 0 && rot.y == 0 && rot.z == 0 ? Quaternion.identity : rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>
        /// 回收：隐藏并挂到 parent 下，留给同一预制体再次生成
        /// </summary>
        public void Despawn(Transform inst, Transform parent)
        {
            List<Transform> list;
            // The free list is created on the first despawn for that prefab.
            if (!dic_Free.TryGetValue(dic_Prefab[inst], out list))
            {
                list = new List<Transform>();
                dic_Free[dic_Prefab[inst]] = list;
            }
            inst.gameObject.SetActive(false);
            inst.SetParent(parent, false);
            list.Add(inst);
        }
    }
}
