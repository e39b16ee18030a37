/*
 * Fires the UnityEvents set in the inspector when a collider tagged "Player" enters or leaves this
 * trigger, optionally only on the first entry.
 */
using UnityEngine;
using UnityEngine.Events;

namespace VeldeFen.Library.Triggers
{
    public class SimplePlayerTrigger : MonoBehaviour
    {
        [SerializeField] private bool disableOnEnter;
        [SerializeField] private UnityEvent onTriggerEnter;
        [SerializeField] private UnityEvent onTriggerExit;

        private void OnTriggerEnter(Collider other)
        {
            // Unity sends trigger messages to disabled components too, so this check is what lets
            // disableOnEnter stop later enter and exit events.
            if (enabled && other.gameObject.CompareTag("Player"))
            {
                onTriggerEnter.Invoke();
                if (disableOnEnter) enabled = false;
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (enabled && other.gameObject.CompareTag("Player"))
            {
                onTriggerExit.Invoke();
            }
        }
    }
}
