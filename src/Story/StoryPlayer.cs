/*
 * Starts its Story on a trigger or on a direct call by announcing itself through the static
 * OnPlayStory event, which StoryController handles. While a story plays, the controller calls
 * OnStoryPointBegin and OnStoryPointEnd for each node, and these fire the inspector UnityEvents
 * bound to that node. StoryFinished raises the finish event. StoryEvent pairs one node reference
 * with one UnityEvent.
 */
using System;
using System.Collections.Generic;
using VeldeFen.Library.Story.Data;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace VeldeFen.Library.Story
{
    public class StoryPlayer : MonoBehaviour
    {
        /// <summary>
        /// Static, so a StoryController receives requests from every player.
        /// </summary>
        public static event Action<StoryPlayer> OnPlayStory;
        
        [SerializeField] private Data.Story story;
        [SerializeField] private UnityEvent onStoryStarted;
        [SerializeField] private UnityEvent onStoryFinished;
        [SerializeField] private List<StoryEvent> onStoryPointBeginEvents;
        [SerializeField] private List<StoryEvent> onStoryPointEndEvents;

        public Data.Story Story => story;

        [UsedImplicitly]
        public void PlayStory()
        {
            // The start event fires even when a controller then ignores the request because a
            // story is already running.
            onStoryStarted?.Invoke();
            OnPlayStory?.Invoke(this);
        }
        
        /// <summary>
        /// Any collider entering the trigger starts the story; no tag or layer is checked.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            PlayStory();
        }

        public void OnStoryPointBegin(StoryPoint storyPoint)
        {
            for (int i = 0; i < onStoryPointBeginEvents.Count; i++)
            {
                StoryEvent storyEvent = onStoryPointBeginEvents[i];
                // Nodes are matched by reference, so every entry bound to this exact node fires,
                // in list order.
                if (storyEvent.StoryPoint == storyPoint)
                {
                    storyEvent.OnEvent?.Invoke();
                }
            }
        }
        
        public void OnStoryPointEnd(StoryPoint storyPoint)
        {
            for (int i = 0; i < onStoryPointEndEvents.Count; i++)
            {
                StoryEvent storyEvent = onStoryPointEndEvents[i];
                if (storyEvent.StoryPoint == storyPoint)
                {
                    storyEvent.OnEvent?.Invoke();
                }
            }
        }
        
        public void StoryFinished()
        {
            onStoryFinished?.Invoke();
        }
    }

    /// <summary>
    /// Inspector binding of one story node to the UnityEvent fired for it.
    /// </summary>
    [Serializable]
    public class StoryEvent
    {
        [SerializeField] private StoryPoint storyPoint;
        [SerializeField] private UnityEvent onEvent;
        
        public StoryPoint StoryPoint => storyPoint;
        
        public UnityEvent OnEvent => onEvent;
    }
}
