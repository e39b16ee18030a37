/*
 * Sends navigation moves straight to an assigned MoveScrollRect, using an index set in the
 * inspector rather than one given at run time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace VeldeFen.Library.UI
{
    public class ScrollMoveButtonPredefinedIndex : MonoBehaviour, IMoveHandler
    {
        [SerializeField] private MoveScrollRect moveScrollRect;
        public int index;

        void IMoveHandler.OnMove(AxisEventData eventData)
        {
            moveScrollRect.OnButtonSelected(index, eventData.moveVector);
        }
    }
}
