/*
 * Walks a Story graph node by node when any StoryPlayer raises OnPlayStory. Each node type has its
 * own handler: lines and waits run as coroutines, options wait for a UI callback, and random nodes
 * pick a link at once. Every handler ends in StoryPointFinished, which follows the chosen link and
 * either starts the next node or tells the StoryPlayer the story is done. currentStoryPoint is
 * non-null for the whole run, and that is what blocks a second story from starting.
 */
using System.Collections;
using VeldeFen.Library.Story.Data;
using VeldeFen.Library.Story.UI;
using UnityEngine;

namespace VeldeFen.Library.Story
{
    public class StoryController : MonoBehaviour
    {
        [SerializeField] private StoryLineUI storyLineUI;
        [SerializeField] private StoryOptionUI storyOptionUI;
        private StoryPlayer storyPlayer;

        private StoryPoint currentStoryPoint = null;

        private void Awake()
        {
            // OnPlayStory is static, so this controller answers every StoryPlayer in the scene.
            StoryPlayer.OnPlayStory += PlayStory;
        }

        private void OnDestroy()
        {
            StoryPlayer.OnPlayStory -= PlayStory;
        }

        private void PlayStory(StoryPlayer sp)
        {
            // A request that arrives mid-story is ignored rather than queued.
            if (currentStoryPoint != null)
            {
                return;
            }
            
            storyPlayer = sp;
            
            currentStoryPoint = storyPlayer.Story.GetStartPoint();
            
            PlayNextStoryPart();
        }

        private void PlayNextStoryPart()
        {
            if (currentStoryPoint is StoryLine storyLine)
            {
                StartCoroutine(PlayStoryLine(storyLine));
            }
            else if (currentStoryPoint is StoryOption storyOptions)
            {
                PlayStoryOption(storyOptions);
            }
            else if (currentStoryPoint is StoryWait storyWait)
            {
                StartCoroutine(PlayStoryWait(storyWait));
            }
            else if (currentStoryPoint is StoryRandom storyRandom)
            {
                // Random.Range with ints excludes the maximum: three links give 0, 1 or 2, and
                // zero links give 0, which GetNextNode turns into null and ends the story.
                StoryPointFinished(Random.Range(0, storyRandom.nextNodes.Count));
            }
        }

        private void PlayStoryOption(StoryOption storyOption)
        {
            storyPlayer.OnStoryPointBegin(storyOption);
            // The callback fires from StoryOptionUI.OnSelected with the chosen label's index,
            // which is also the index of the next node.
            storyOptionUI.ShowOptions((selectedOptionIndex) =>
            {
                storyPlayer.OnStoryPointEnd(storyOption);
                StoryPointFinished(selectedOptionIndex);
            }, storyOption.GetOptions());
        }

        private IEnumerator PlayStoryLine(StoryLine storyLine)
        {
            storyPlayer.OnStoryPointBegin(storyLine);
            // Yielding the UI coroutines keeps the line on screen for the full duration before it
            // is hidden, and only then does the end event fire.
            yield return storyLineUI.ShowLine(storyLine.GetLine());
            yield return new WaitForSeconds(storyLine.Duration);
            yield return storyLineUI.HideLine();
            storyPlayer.OnStoryPointEnd(storyLine);
            StoryPointFinished();
        }

        private IEnumerator PlayStoryWait(StoryWait storyWait)
        {
            storyPlayer.OnStoryPointBegin(storyWait);
            yield return new WaitForSeconds(storyWait.WaitTime);
            storyPlayer.OnStoryPointEnd(storyWait);
            StoryPointFinished();
        }

        /// <summary>
        /// Index 0 is the default next link for lines and waits.
        /// </summary>
        private void StoryPointFinished(int nextIndex = 0)
        {
            // Reaching null ends the story and also clears currentStoryPoint, so a later PlayStory
            // request can start again.
            currentStoryPoint = currentStoryPoint.GetNextNode(nextIndex);

            if(currentStoryPoint == null)
            {
                storyPlayer.StoryFinished();
                return;
            }
            
            PlayNextStoryPart();
        }
    }
}
