/*
 * Static helpers around LoopScrollRect; each does nothing when the component is null. Start clears
 * the cells and stores the item count with the fill, despawn, spawn and optional move callbacks.
 * It then lets a GridSizeFitter on the same object begin fitting or, when there is none, enables
 * the scroll rect. Clear only empties the cells, and RefreshData asks the rect to reload its data.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoopScrollManager
{
    public delegate void LoopScrollCallBack (GameObject item, int index);
    public delegate void DespawnCallBack(Transform item,int index);
    public delegate GameObject SpawnCallBack();
    public delegate void MoveDirCallback(MoveDirection dir);
    /// <summary>
    /// 循环滚动
    /// </summary>
    /// <param name="component">目标滚动框</param>
    /// <param name="totalCount">数据总数</param>
    /// <param name="callBack">循环滚动回调，滚动中不停触发，用于设置item的内容</param>
    /// <param name="despawnCall">物体被回收时回调</param>
    /// <param name="spawnCall">物体被生成时回调</param>
    public static void Start(LoopScrollRect component,int totalCount,LoopScrollCallBack callBack,DespawnCallBack despawnCall,SpawnCallBack spawnCall,MoveDirCallback moveCall = null)
    {
        LoopScrollRect ls = component;
        if (ls == null)
        {
            return;
        }
        ls.ClearCells();
        ls.totalCount = totalCount;
        ls.m_callBack = callBack;
        ls.m_despawnCallBack = despawnCall;
        ls.m_spawnCallBack = spawnCall;
        ls.m_moveCallback = moveCall;
        // A GridSizeFitter on the same object takes over starting: StartFit is called and the
        // component is not enabled here.
        GridSizeFitter fitter = component.GetComponent<GridSizeFitter>();
        if (fitter!=null)
        {
            fitter.StartFit();
        }
        else
        {
            component.enabled = true;
        }
        
    }
    /// <summary>
    /// 清楚循环滚动
    /// </summary>
    /// <param name="component"></param>
    public static void Clear(LoopScrollRect component)
    {
        LoopScrollRect ls = component;
        if (ls!=null)
        {
            ls.ClearCells();
        }
    }

    /// <summary>
    /// 使循环滚动数据刷新
    /// </summary>
    /// <param name="component"></param>
    public static void RefreshData(LoopScrollRect component)
    {
        LoopScrollRect ls = component;
        if (ls != null)
        {
            ls.RefreshData();
        }
    }

}
