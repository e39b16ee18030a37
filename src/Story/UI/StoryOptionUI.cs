/*
 * Shows choice texts on a fixed set of labels and reports the clicked one back once. Each label's
 * parent object is what gets shown or hidden. OnSelected is meant to be bound to those objects
 * with each label's index.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;

namespace VeldeFen.Library.Story.UI
{
    public class StoryOptionUI : MonoBehaviour
    {
        [SerializeField] private  List<TextMeshProUGUI> optionLabels;

        private Action<int> onOptionSelected;
        
        public void ShowOptions(Action<int> optionSelected, params string[] options)
        {
            // Labels past the option count are hidden; with four labels and two options, labels 2
            // and 3 are turned off.
            for (int i = 0; i < optionLabels.Count; i++)
            {
                if (options.Length < i + 1)
                {
                    optionLabels[i].transform.parent.gameObject.SetActive(false);
                    continue;
                }

                optionLabels[i].transform.parent.gameObject.SetActive(true);
                optionLabels[i].text = options[i];
            }
            
            // Replaces any earlier callback without invoking it.
            onOptionSelected = optionSelected;
        }

        [UsedImplicitly]
        public void OnSelected(int index)
        {
            // Clicks on hidden options are ignored, and that includes every click once a selection
            // has hidden them all.
            if (!optionLabels[index].transform.parent.gameObject.activeInHierarchy)
            {
                return;
            }
            
            for (int i = 0; i < optionLabels.Count; i++)
            {
                // All options hide before the callback runs, so the callback can show a new set.
                optionLabels[i].transform.parent.gameObject.SetActive(false);
            }
            
            onOptionSelected?.Invoke(index);
            // Cleared after use, so the same callback never fires twice.
            onOptionSelected = null;
        }
    }
}
