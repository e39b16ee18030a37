/*
 * Branch node whose next link StoryController picks uniformly at random.
 */
using System;

namespace VeldeFen.Library.Story.Data
{
    [Serializable]
    public class StoryRandom : StoryPoint
    {
        public override int MaxNextNodes => -1;

        public override string NodeName => "Random";
    }
}
