/*
 * Handles navigation moves while this item is selected. It passes its index (set by SetIndex, 0
 * until then) and the move vector to OnMove listeners, and the raw event to onMoveEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace VeldeFen.Library.UI
{
    /// <summary>
    /// Class mapps onMove events
    /// </summary>
    public class ScrollMoveButton : MonoBehaviour, IMoveHandler
    {
        public event Action<int, Vector2> OnMove;

        public UnityEvent<AxisEventData> onMoveEvent;

        private int index;

        public void SetIndex(int index)
        {
            this.index = index;
        }

        void IMoveHandler.OnMove(AxisEventData eventData)
        {
            OnMove?.Invoke(index, eventData.moveVector);
            onMoveEvent?.Invoke(eventData);
        }
    }
}
