/*
 * Immutable subtitle entry holding its index, its start and end in seconds, and its text, with a
 * shared Blank instance meaning no subtitle.
 */
using UnityEngine;

namespace VeldeFen.Library.Subtitles
{
    public class SubtitleLine
    {
        /// <summary>
        /// SubtitlePlayer compares against this instance by reference to hide the label.
        /// </summary>
        public static readonly SubtitleLine Blank = new SubtitleLine(-1, 0, 0, string.Empty);

        public int Index { get; }

        public float From { get; }

        public float To { get; }

        public string Text { get; }


        public SubtitleLine(int index, float from, float to, string text)
        {
            Index = index;
            From = from;
            To = to;
            Text = text;
        }
  
        public override string ToString()
        {
            return string.Format("{0}. FROM: {1} - TO: {2} TEXT: {3}", Index, From, To, Text);
        }
    }
}
