using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObject / Transform 的扩展方法：按名字查找子物体，挂到父物体下。
/// </summary>
public static class UnityExtensions
{
    /// <summary>
    /// 按名字查找子物体（递归，包括未激活的）
    /// </summary>
    /// <param name="go">从它的子物体开始找，自己不算</param>
    /// <param name="name">子物体名字</param>
    /// <returns>先序遍历中第一个同名的子物体，找不到返回 null</returns>
    public static GameObject FindChild(this GameObject go, string name)
    {
        Transform found = FindInChildren(go.transform, name);
        return found != null ? found.gameObject : null;
    }

    private static Transform FindInChildren(Transform parent, string name)
    {
        // Depth first in child order, so a direct child named like a deeper one is found first
        // only when it comes earlier in the order.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindInChildren(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// 挂到父物体下，并把本地坐标、旋转、缩放归零
    /// </summary>
    /// <remarks>
    /// The object then sits exactly on its parent: a coin made from a template starts at the
    /// template and moves out from there with a local move.
    /// </remarks>
    public static void AttachTo(this Transform transform, Transform parent)
    {
        transform.SetParent(parent, false);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
