/*
 * Choice node with up to four StoryLine successors, whose option texts become the choice labels.
 */
using System;
using System.Linq;

namespace VeldeFen.Library.Story.Data
{
    [Serializable]
    public class StoryOption : StoryPoint
    {
        public override int MaxNextNodes => 4;

        public override Type NextNodeType => typeof(StoryLine);

        public override string NodeName => "Option";

        public string[] GetOptions()
        {
            // Option order matches nextNodes order, so a selected index leads straight to that
            // line.
            return nextNodes.Select(node => ((StoryLine) node).GetOptionLine()).ToArray();
        }
    }
}
