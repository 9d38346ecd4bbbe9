/*
 * Horizontal variant of LoopScrollRect. Items are measured by preferred width plus content
 * spacing, positions are read on the x axis, and offsets point along negative x. UpdateItems
 * compares the viewport and content bounds at both edges. It adds an item where the view reaches
 * past the content and removes one where the content reaches beyond the view by more than
 * threshold.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LoopHorizontalScrollRect : LoopScrollRect
    {
       

        protected override float GetSize(RectTransform item)
        {
            float size = LayoutUtility.GetPreferredWidth(item);
            return size + contentSpacing; ;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(-value, 0);
        }

        protected override void Awake()
        {
            base.Awake();
            directionSign = 1;
            var layout = content.GetComponent<GridLayoutGroup>();
            // Only a GridLayoutGroup with a fixed row count is supported; any other constraint is
            // logged as an error, but Awake still finishes.
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedRowCount)
            {
                LogSystem.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }


        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            if (viewBounds.max.x > contentBounds.max.x)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    // The removal margin grows to 1.1 times the largest item added so far, e.g. a
                    // 100-wide item lifts it to 110, so a freshly added item does not at once meet
                    // the removal condition.
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }

            if (viewBounds.min.x < contentBounds.min.x)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }

            // True when any item was added or removed on either edge.
            return changed;
        }
    }
}
