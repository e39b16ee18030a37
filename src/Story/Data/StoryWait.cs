/*
 * Pause node: playback waits waitTime seconds, then follows its first link.
 */
using UnityEngine;

namespace VeldeFen.Library.Story.Data
{
    public class StoryWait : StoryPoint
    {
        [SerializeField] private float waitTime = 2f;
        public float WaitTime => waitTime;
    }
}
