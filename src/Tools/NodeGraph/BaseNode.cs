/*
 * Graph node kept as a ScriptableObject asset, holding an id, an editor position and links to the
 * nodes that follow it. Links go through AddNext, which ignores duplicates and, while MaxNextNodes
 * is 1, replaces the existing link. Subclasses override MaxNextNodes, NextNodeType and NodeName to
 * describe their kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VeldeFen.Library.Tools.NodeGraph
{
    [Serializable]
    public abstract class BaseNode : ScriptableObject
    {
        [ShowValueOnly]
        [SerializeField] private int id;
        [ShowValueOnly]
        [SerializeField] public List<BaseNode> nextNodes;
        [HideInInspector]
        [SerializeField] public Vector2 position;

        public int ID {
            get {
                return id;
            }
        }

        /// <summary>
        /// Runs when the asset loads, so the list exists even if nothing was serialized.
        /// </summary>
        private void OnEnable()
        {
            InitializeNextNodes();
        }

        public void SetValues(Vector2 pos)
        {            
            position = pos;
            InitializeNextNodes();
        }

        private void InitializeNextNodes()
        {
            if (nextNodes == null) nextNodes = new List<BaseNode>();
        }

        public void AddNext(BaseNode nextNode)
        {
            if (nextNodes.Contains(nextNode)) return;
            // Only the value 1 is special here; other values append with no count check.
            if (MaxNextNodes == 1)
            {
                nextNodes.Clear();
            }
            nextNodes.Add(nextNode);
        }

        /// <summary>
        /// Returns the node's own list, so changes made by the caller alter this node's links.
        /// </summary>
        public List<BaseNode> GetNextNodes()
        {
            return nextNodes;
        }

        public virtual int MaxNextNodes { 
            get {
                return 1;
            }
        }

        public virtual Type NextNodeType { 
            get {
                return null;
            }
        }

        public virtual string NodeName { 
            get {
                return name;
            }
        }
    }
}
