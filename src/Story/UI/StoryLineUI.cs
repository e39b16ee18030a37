/*
 * Displays and hides one story line on a TextMeshPro label. Both methods are coroutines that
 * StoryController waits on, so overrides can stretch the show and hide steps.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace VeldeFen.Library.Story.UI
{
    public class StoryLineUI : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI lineLabel;
        
        public virtual IEnumerator ShowLine(string line)
        {
            lineLabel.text = line;
            // The text is set one frame before the label is activated.
            yield return null;
            lineLabel.gameObject.SetActive(true);
        }
        
        public virtual IEnumerator HideLine()
        {
            lineLabel.gameObject.SetActive(false);
            yield return null;
        }
    }
}
