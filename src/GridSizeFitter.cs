using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网格适配：按列表的宽（或高）算出网格格子的大小，再启用循环滚动列表。
/// 放在 LoopScrollRect 所在的物体上，由 LoopScrollManager.Start 调用 StartFit。
/// </summary>
public class GridSizeFitter : MonoBehaviour
{
    /// <summary>
    /// 适配格子大小后启用 LoopScrollRect
    /// </summary>
    public void StartFit()
    {
        LoopScrollRect scroll = GetComponent<LoopScrollRect>();
        GridLayoutGroup grid = scroll.content.GetComponent<GridLayoutGroup>();
        if (grid != null && grid.constraintCount > 0)
        {
            Rect view = ((RectTransform)transform).rect;
            Vector2 cell = grid.cellSize;
            int n = grid.constraintCount;
            // The fixed count of cells and the gaps between them fill the list across; the cells
            // keep their aspect ratio.
            if (grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
            {
                float width = (view.width - grid.padding.left - grid.padding.right - grid.spacing.x * (n - 1)) / n;
                grid.cellSize = new Vector2(width, cell.x > 0 ? cell.y * width / cell.x : cell.y);
            }
            else if (grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
            {
                float height = (view.height - grid.padding.top - grid.padding.bottom - grid.spacing.y * (n - 1)) / n;
                grid.cellSize = new Vector2(cell.y > 0 ? cell.x * height / cell.y : cell.x, height);
            }
        }
        scroll.enabled = true;
    }
}
