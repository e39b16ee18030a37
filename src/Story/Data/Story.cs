/*
 * Story asset: a graph of StoryPoint nodes whose first stored node is where playback starts.
 */
using VeldeFen.Library.Tools.NodeGraph;
using UnityEngine;

namespace VeldeFen.Library.Story.Data
{
    [CreateAssetMenu(fileName = "Story", menuName = "Game Tools/Story")]
    public class Story : NodeGraph<StoryPoint>
    {
        public StoryPoint GetStartPoint()
        {
            return GetNodes()[0];
        }
    }
}
