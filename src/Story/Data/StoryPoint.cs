/*
 * Base for all story nodes, giving index-based access to linked nodes.
 */
using VeldeFen.Library.Tools.NodeGraph;
using JetBrains.Annotations;

namespace VeldeFen.Library.Story.Data
{
    public abstract class StoryPoint : BaseNode
    {
        [CanBeNull]
        public StoryPoint GetNextNode(int index = 0)
        {
            // Out-of-range indexes and non-StoryPoint links give null, which StoryController
            // treats as the end of the story.
            if (index >= 0 && index < nextNodes.Count)
            {
                return nextNodes[index] as StoryPoint;
            }

            return null;
        }
    }
}
