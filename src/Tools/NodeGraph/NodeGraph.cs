/*
 * Generic ScriptableObject graph that owns a list of nodes of type T and an editor zoom scale.
 * OnEnable makes sure the list exists and the scale is valid, and Add creates each node as its own
 * ScriptableObject instance at a given position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VeldeFen.Library.Tools.NodeGraph
{
    [System.Serializable]
    public class NodeGraph<T> : ScriptableObject where T : BaseNode
    {
        [SerializeField, HideInInspector] public float scale = 1f;
        
        [SerializeField, HideInInspector] private List<T> nodes;
        
        public List<T> GetNodes() => nodes;

        private void OnEnable()
        {
            if (nodes == null)
            {
                nodes = new List<T>();
            }

            // A scale outside 0.2 to 1 is reset to 1, so a value of 0 or 3 is restored to full
            // size.
            if (scale < 0.2f || scale > 1f)
            {
                scale = 1f;
            }
        }
        
        public T Add(Vector2 nodePosition)
        {
            // Nodes are created with CreateInstance, so BaseNode must derive from
            // ScriptableObject.
            T newNode = CreateInstance<T>();
            newNode.SetValues(nodePosition);
            nodes.Add(newNode);
            return newNode;
        }

        public void RemoveNode(T baseNode)
        {
            // Only removes the node from the list.
            nodes.Remove(baseNode);
        }
    }
}
