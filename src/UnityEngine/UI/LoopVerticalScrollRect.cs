/*
 * The vertical form of LoopScrollRect. It supplies height-based sizes and y-axis vectors, and
 * decides when items are added or removed at each end of the content as the view moves.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class LoopVerticalScrollRect : LoopScrollRect
    {
        protected override float GetSize(RectTransform item)
        {
            float size = LayoutUtility.GetPreferredHeight(item);
            // Item height plus the gap between items, so the spacing counts as part of each item.
            return size + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override void Awake()
        {
            base.Awake();

            directionSign = -1;
            GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
            // For a grid, only a fixed column count is accepted. Other constraints are logged as
            // errors, but setup continues.
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                global::LogSystem.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // When the view's bottom comes within 1 unit of the content's bottom edge, another
            // item is needed below.
            if (viewBounds.min.y < contentBounds.min.y + 1)
            {
                // add bottom
                float size = NewItemAtEnd();
                // The threshold grows to 1.1 times the largest item added. For example, an item of
                // 80 with a threshold of 50 makes it 88, so removal always needs a gap larger than
                // any item added so far.
                if (size > 0)
                {
                    // adjust threshold
                    if (threshold < size)
                        threshold = size * 1.1f;
                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                // remove bottom
                float size = DeleteItemAtEnd();
                // Reached only when the view's bottom is more than threshold above the content's
                // bottom, so an item that was just added is not removed straight away.
                if (size > 0)
                {
                    changed = true;
                }
            }

            // The top is checked independently of the bottom, so one call can change both ends.
            if (viewBounds.max.y > contentBounds.max.y - 1)
            {
                // add top
                float size = NewItemAtStart();
                if (size > 0)
                {
                    // adjust threshold
                    if (threshold < size)
                        threshold = size * 1.1f;
                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                // remove top
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
            // True when any add or delete returned a positive size.
            return changed;
        }
    }
}
