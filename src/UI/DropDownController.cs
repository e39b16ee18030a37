/*
 * Base for dropdowns whose open list scrolls to follow keyboard or gamepad moves. On the first
 * OnShow from DropDownListTMP, the ScrollMoveButton items under this object are numbered in
 * hierarchy order and hooked to OnMoveButton. At the same time, the MoveScrollRect gets the item
 * count and the sizes of the two templates. Subclasses supply the options and the selection
 * handling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace VeldeFen.Library.UI
{
    public abstract class DropDownController : MonoBehaviour
    {
        [SerializeField] private RectTransform childTemplate;
        [SerializeField] private RectTransform parentTemplate;
        [SerializeField] protected DropDownListTMP dropdown;
        private MoveScrollRect scrollRect;
        private int childCount;

        public abstract void OnValueSelected(int value);

        protected abstract void SetOptions();

        protected virtual void Awake()
        {
            // A subclass that overrides Awake must call this base method, or it loses this
            // subscription.
            dropdown.OnShow += OnShow;
        }

        private void OnShow()
        {
            // Unity's == counts a destroyed scroll rect as null, so a rebuilt list is set up
            // again.
            if (this.scrollRect == null)
            {
                var moveButtons = GetComponentsInChildren<ScrollMoveButton>();
                for (int i = 0; i < moveButtons.Length; i++)
                {
                    moveButtons[i].SetIndex(i);
                    moveButtons[i].OnMove += OnMoveButton;
                }
                childCount = moveButtons.Length;
                scrollRect = GetComponentInChildren<MoveScrollRect>();
                scrollRect.InitializeChildCount(childCount);
                scrollRect.InitializeChildSize(childTemplate.sizeDelta);
                scrollRect.InitializeParentSize(parentTemplate.sizeDelta);
            }
            // Vector2.down makes the scroll math treat this as a step down, so the item after the
            // current value is also brought into view.
            scrollRect.OnButtonSelected(dropdown.value, Vector2.down);
        }

        public void OnMoveButton(int index, Vector2 moveDirection)
        {
            scrollRect.OnButtonSelected(index, moveDirection);
        }
    }
}
