using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// 循环滚动列表的基类：只为看得见的数据创建格子，滚出视野的格子回收。
    /// 格子由 m_spawnCallBack 取得，m_callBack(格子, 下标) 填内容，m_despawnCallBack(格子, 下标) 回收。
    /// </summary>
    /// <remarks>
    /// Along the scroll axis everything is measured from the view's start edge (top for a vertical
    /// list, left for a horizontal one): the content's anchoredPosition is where its start edge
    /// lies, and the base lays the cells out one after another from there, since no layout pass
    /// does. One cell per row (or column); no elastic or inertia movement.
    /// </remarks>
    public abstract class LoopScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>数据总数，格子下标为 0..totalCount-1</summary>
        [HideInInspector]
        public int totalCount;

        public global::LoopScrollManager.LoopScrollCallBack m_callBack;
        public global::LoopScrollManager.DespawnCallBack m_despawnCallBack;
        public global::LoopScrollManager.SpawnCallBack m_spawnCallBack;
        public global::LoopScrollManager.MoveDirCallback m_moveCallback;

        /// <summary>格子的父物体</summary>
        public RectTransform content;

        // 超出视野多远才回收格子（新建格子时子类把它调大）；内容增长的方向（竖直 -1，水平 1）；
        // 第一个格子的下标；最后一个格子的下标 + 1。
        protected float threshold = 0;
        protected int directionSign = 0;
        protected int itemTypeStart = 0;
        protected int itemTypeEnd = 0;

        private readonly List<RectTransform> List_Cell = new List<RectTransform>();

        /// <summary>格子间距，取自 content 上的布局组</summary>
        protected float contentSpacing
        {
            get
            {
                HorizontalOrVerticalLayoutGroup layout = content != null ? content.GetComponent<HorizontalOrVerticalLayoutGroup>() : null;
                GridLayoutGroup grid = content != null ? content.GetComponent<GridLayoutGroup>() : null;
                return layout != null ? layout.spacing : grid != null ? GetDimension(grid.spacing) : 0;
            }
        }

        // 格子沿滚动方向的大小（含间距）；向量沿滚动方向的分量；在开头加入 value 大小的格子时
        // content 要移动的量；按视野和内容的范围在两端增删格子，有变化时返回 true。
        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        protected override void Awake()
        {
            base.Awake();
            // Without a content set, the first child holds the cells (the subclasses read it here).
            if (content == null && transform.childCount > 0)
                content = transform.GetChild(0) as RectTransform;
        }

        /// <summary>回收所有格子，回到开头</summary>
        public void ClearCells()
        {
            ReturnAllCells(0);
        }

        /// <summary>用现有的格子重新调用 m_callBack 刷新内容</summary>
        public void RefreshData()
        {
            for (int i = 0; i < List_Cell.Count && m_callBack != null; i++)
                m_callBack(List_Cell[i].gameObject, itemTypeStart + i);
            Relayout();
        }

        /// <summary>从下标 offset 开始重新填满视野（到了数据末尾就往前补）</summary>
        public void RefillCells(int offset = 0)
        {
            if (content == null)
                return;
            ReturnAllCells(Mathf.Clamp(offset, 0, Mathf.Max(totalCount, 0)));
            float filled = 0;
            // Forward from offset first; when the data ends before the view is full, backward.
            for (int i = 0; i < 2; i++)
            {
                while (filled < ViewLength && List_Cell.Count < totalCount)
                {
                    int count = List_Cell.Count;
                    filled += i == 0 ? NewItemAtEnd() : NewItemAtStart();
                    if (List_Cell.Count == count)
                        break;
                }
            }
            UpdateCells();
        }

        protected float NewItemAtStart()
        {
            return itemTypeStart > 0 && itemTypeStart <= totalCount ? AddCell(true) : 0;
        }

        protected float NewItemAtEnd()
        {
            return itemTypeEnd >= 0 && itemTypeEnd < totalCount ? AddCell(false) : 0;
        }

        protected float DeleteItemAtStart()
        {
            return RemoveCell(true);
        }

        protected float DeleteItemAtEnd()
        {
            return RemoveCell(false);
        }

        protected virtual void LateUpdate()
        {
            UpdateCells();
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }

        /// <summary>拖动：content 沿滚动方向跟着手指移动，并告诉 m_moveCallback 方向</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            Vector2 axis = Axis;
            Vector2 move = new Vector2(eventData.delta.x * axis.x, eventData.delta.y * axis.y);
            if (content == null || !enabled || (move.x == 0 && move.y == 0))
                return;
            content.anchoredPosition += move;
            if (m_moveCallback != null)
                m_moveCallback(axis.y > 0 ? (move.y > 0 ? MoveDirection.Up : MoveDirection.Down) : (move.x > 0 ? MoveDirection.Right : MoveDirection.Left));
        }

        public virtual void OnEndDrag(PointerEventData eventData) { }

        /// <summary>沿滚动方向的单位向量（分量为 0 或 1）</summary>
        private Vector2 Axis
        {
            get { return new Vector2(Mathf.Abs(GetVector(1).x), Mathf.Abs(GetVector(1).y)); }
        }

        private float ViewLength
        {
            get { return GetDimension(((RectTransform)transform).rect.size); }
        }

        /// <summary>视野起点到内容起点的距离，往后滚为正</summary>
        private float ScrollOffset
        {
            get { return content == null ? 0 : GetDimension(content.anchoredPosition) / GetDimension(GetVector(1)); }
            set
            {
                if (content != null)
                    content.anchoredPosition += GetVector(value - ScrollOffset);
            }
        }

        /// <summary>
        /// Lets UpdateItems add and remove cells until nothing changes (64 steps a frame at most).
        /// At the first data item the content's start may not pass the view's start, at the last
        /// its end may not pass the view's end.
        /// </summary>
        private void UpdateCells()
        {
            for (int i = 0; i < 64 && content != null; i++)
            {
                float length = 0;
                List_Cell.ForEach(cell => length += GetSize(cell));
                if (itemTypeEnd >= totalCount && ScrollOffset > length - ViewLength)
                    ScrollOffset = length - ViewLength;
                if (itemTypeStart <= 0 && ScrollOffset < 0)
                    ScrollOffset = 0;
                // Forward is the way the content grows; the view spans 0..its length that way.
                Vector2 forward = -GetVector(1);
                Vector2 start = forward * -ScrollOffset;
                Vector2 end = start + forward * length;
                Vector2 view = forward * ViewLength;
                Bounds viewBounds = new Bounds(view / 2, new Vector3(Mathf.Abs(view.x), Mathf.Abs(view.y), 0));
                Bounds contentBounds = new Bounds((start + end) / 2, new Vector3(Mathf.Abs(end.x - start.x), Mathf.Abs(end.y - start.y), 0));
                if (!UpdateItems(viewBounds, contentBounds))
                    break;
            }
        }

        /// <summary>
        /// Puts the cells one after another from the content's start and sizes the content to them.
        /// </summary>
        private void Relayout()
        {
            float offset = 0;
            foreach (RectTransform cell in List_Cell)
            {
                cell.anchorMin = cell.anchorMax = cell.pivot = new Vector2(0, 1);
                cell.anchoredPosition = -GetVector(offset);
                offset += GetSize(cell);
            }
            if (content != null)
                content.sizeDelta += Axis * (offset - GetDimension(content.sizeDelta));
        }

        private float AddCell(bool atStart)
        {
            GameObject go = m_spawnCallBack != null ? m_spawnCallBack() : null;
            if (go == null)
                return 0;
            RectTransform cell = (RectTransform)go.transform;
            cell.SetParent(content, false);
            go.SetActive(true);
            if (m_callBack != null)
                m_callBack(go, atStart ? itemTypeStart - 1 : itemTypeEnd);
            // After the callback, which may parent the cell again: sibling order follows data order.
            if (cell.parent != content)
                cell.SetParent(content, false);
            cell.SetSiblingIndex(List_Cell.Count == 0 ? int.MaxValue : atStart ? List_Cell[0].GetSiblingIndex() : List_Cell[List_Cell.Count - 1].GetSiblingIndex() + 1);
            List_Cell.Insert(atStart ? 0 : List_Cell.Count, cell);
            float size = GetSize(cell);
            itemTypeStart -= atStart ? 1 : 0;
            itemTypeEnd += atStart ? 0 : 1;
            // A cell added at the start moves the content back by its size, so the cells already
            // shown stay put.
            content.anchoredPosition += GetVector(atStart ? size : 0);
            Relayout();
            return size;
        }

        private float RemoveCell(bool atStart)
        {
            if (List_Cell.Count == 0)
                return 0;
            RectTransform cell = List_Cell[atStart ? 0 : List_Cell.Count - 1];
            float size = GetSize(cell);
            List_Cell.Remove(cell);
            DespawnCell(cell, atStart ? itemTypeStart++ : --itemTypeEnd);
            content.anchoredPosition -= GetVector(atStart ? size : 0);
            Relayout();
            return size;
        }

        private void DespawnCell(RectTransform cell, int index)
        {
            if (m_despawnCallBack != null)
                m_despawnCallBack(cell, index);
            else
                Destroy(cell.gameObject);
        }

        /// <summary>Gives every cell back and starts empty at index, the content at the view's start.</summary>
        private void ReturnAllCells(int index)
        {
            for (int i = List_Cell.Count - 1; i >= 0; i--)
                DespawnCell(List_Cell[i], itemTypeStart + i);
            List_Cell.Clear();
            itemTypeStart = itemTypeEnd = index;
            ScrollOffset = 0;
            Relayout();
        }
    }
}
