/*
 * ScrollRect that scrolls just far enough to keep a navigated-to item in view among items of equal
 * size. The item count, the item size and the viewport size must be set through the three
 * Initialize methods before OnButtonSelected runs. The vertical axis is used when it is enabled,
 * otherwise the horizontal one. Move sizes of 0.5 or less keep the current position.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VeldeFen.Library.UI
{
    public class MoveScrollRect : ScrollRect
    {
        private float hPos;
        private float vPos;

        private Vector2 childSize;
        private int childCount;
        private Vector2 parentSize;

        public void OnButtonSelected(int index, Vector2 moveDirection)
        {
            if (vertical)
            {
                normalizedPosition = CalculateNormalizedPositionVertical(index, moveDirection.y);
            }
            else if (horizontal)
            {
                normalizedPosition = CalculateNormalizedPositionHorizontal(index, moveDirection.x);
            }
        }


        public void InitializeParentSize(Vector2 parentSize)
        {
            this.parentSize = parentSize;
        }


        public void InitializeChildSize(Vector2 childSize)
        {
            this.childSize = childSize;
        }


        public void InitializeChildCount(int childCount)
        {
            this.childCount = childCount;
        }

        private float VerticalSize()
        {
            return content.sizeDelta.y;
        }

        private float HorizontalSize()
        {
            return content.sizeDelta.x;
        }

        private Vector2 CalculateNormalizedPositionVertical(int index, float moveDirection)
        {
            // Gives the one-based number of the item being moved to: a down move (y = -1) adds 2
            // to the index and an up move adds 0.
            int selectedIndex   = index + 1 + Mathf.RoundToInt(-moveDirection);
            // Content shorter than the viewport, or all items fitting at once, needs no scrolling
            // and gives (0, 0).
            if(VerticalSize() < parentSize.y) return Vector2.zero;
            int initialVisible  = Mathf.RoundToInt(parentSize.y / childSize.y);
            if(initialVisible   >= childCount) return Vector2.zero;

            // Highest position that still shows the item, at the bottom edge. Example: a 300
            // viewport with 50-high items shows 6, so 10 items leave 4 steps, and moving down to
            // item 8 gives 1 - (8 - 6) / 4 = 0.5.
            float uppper =  1 - ((float)selectedIndex - initialVisible) / (childCount - initialVisible);
            uppper       = uppper <= 1f ? uppper : 1f;
            // Lowest position that still shows the item, at the top edge; moving up to item 3 in
            // the same setup gives 1 - 2 / 4 = 0.5.
            float lower = Mathf.Clamp01(1 - ((float)selectedIndex - 1) / (childCount - initialVisible));

            if (moveDirection < -0.5f) //move down
            {
                if (uppper >= normalizedPosition.y) return normalizedPosition;
                return new Vector2(0, uppper);
            }
            else if (moveDirection > 0.5f) //move up
            {
                if (lower <= normalizedPosition.y && normalizedPosition.y <= uppper) return normalizedPosition;
                return new Vector2(0, lower);
            }

            return normalizedPosition;
        }

        private Vector2 CalculateNormalizedPositionHorizontal(int index, float moveDirection) 
        {
            int selectedIndex = index + 1 + Mathf.RoundToInt(moveDirection);
            if (HorizontalSize() < parentSize.x) return Vector2.zero;
            int initialVisible = Mathf.RoundToInt(parentSize.x / childSize.x);
            if(initialVisible >= childCount) return Vector2.zero;
            // x grows to the right, so lower is the smallest x that shows the item at the right
            // edge and upper the largest x that shows it at the left edge. Example: with 3 of 7
            // items visible, moving right to item 4 gives lower = (4 - 3) / 4 = 0.25.
            float lower = ((float)selectedIndex - initialVisible) / (childCount - initialVisible);
            lower = lower <= 0 ? 0 : lower;
            float upper = 1 - (Mathf.Clamp01(1 - ((float)selectedIndex - 1) / (childCount - initialVisible)));

            if(moveDirection > 0.5f)
            {
                if (lower >= normalizedPosition.x) return new Vector2(lower, 0);
                return normalizedPosition;
            }
            else if(moveDirection < -0.5f)
            {
                if (upper <= normalizedPosition.x) return new Vector2(upper, 0);
                return normalizedPosition;
            }

            return normalizedPosition;
        }
    }

}
