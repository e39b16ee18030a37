/*
 * A spoken story node that shows a localized line for a set time. A separate short key can supply
 * the text used when the line appears as a choice.
 */
using System;
using VeldeFen.Library.Tools.NodeGraph;
using VeldeFen.Library.Localization;
using UnityEngine;

namespace VeldeFen.Library.Story.Data
{
    [Serializable]
    public class StoryLine : StoryPoint
    {
        [SerializeField, LocalizedText] private string lineKey;
        /// <summary>
        /// Seconds the line stays visible after StoryLineUI shows it.
        /// </summary>
        [SerializeField] private float duration = 2f;
        [SerializeField] private bool hasShortVersion = false;
        /// <summary>
        /// The short key is only shown in the inspector, and only read, when hasShortVersion is
        /// set.
        /// </summary>
        [SerializeField, LocalizedText, ShowIf(nameof(hasShortVersion), true, 41.4f)] private string lineKeyShort;

        /// <summary>
        /// The graph node is labeled with the localized text of the line, not with its key.
        /// </summary>
        public override string NodeName => LocalizationManager.Instance.GetString(lineKey);

        public float Duration => duration;

        public string GetLine()
        {
            return LocalizationManager.Instance.GetString(lineKey);
        }

        /// <summary>
        /// StoryOption uses this for choice labels, and it falls back to the full line when there
        /// is no short version.
        /// </summary>
        public string GetOptionLine()
        {
            if (!hasShortVersion)
            {
                return LocalizationManager.Instance.GetString(lineKey);
            }

            return LocalizationManager.Instance.GetString(lineKeyShort);
        }
    }
}
