/*
 * Loads SubRip-style subtitle text into an ordered list of timed lines and finds which line
 * applies at a playback time. Each block is read as an index line, a "from --> to" timing line and
 * one or more text lines, and blocks are separated by a blank line. GetNextLine assumes the lines
 * are ordered by end time.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace VeldeFen.Library.Subtitles
{
    public class Subtitle
    {
        private List<SubtitleLine> subtitleLines;
        
        public void SetSubtitlesSource([NotNull] TextAsset subtitleAsset)
        {
            subtitleLines = ParseSubtitlesFromFile(subtitleAsset);
        }
        
        /// <summary>
        /// Returns the first line that has not yet ended at the given time, or Blank when none is
        /// loaded or all have ended. With end times 2, 5 and 9, a time of 3 gives the second line
        /// and 10 gives Blank.
        /// </summary>
        public SubtitleLine GetNextLine(float time)
        {
            if (subtitleLines == null)
            {
                return SubtitleLine.Blank;
            }

            if (subtitleLines.Count == 0)
            {  
                return SubtitleLine.Blank;
            }

            if (subtitleLines[subtitleLines.Count - 1].To < time)
            {
                return SubtitleLine.Blank;
            }

            if (subtitleLines[0].To > time)
            {
                // The first line is returned even before its start, and SubtitlePlayer hides it
                // until From is reached.
                return subtitleLines[0];
            }
            
            for (int i = 0; i < subtitleLines.Count - 1; i++)
            {
                if (subtitleLines[i].To < time 
                    && subtitleLines[i + 1].To > time)
                {
                    return subtitleLines[i + 1];
                }
            }
            
            return SubtitleLine.Blank;
        }
        
        private static List<SubtitleLine> ParseSubtitlesFromFile([NotNull] TextAsset textAsset)
        {
            string[] sourceStrings = textAsset.text.Split(new[] {"\r\n", "\r", "\n"}, StringSplitOptions.None);
            List<SubtitleLine> result = new List<SubtitleLine>();
            int i = 0;
            // Parsing stops at the end of the text or at an empty line where an index is expected,
            // so consecutive blank lines cut off the rest.
            while (i < sourceStrings.Length && sourceStrings[i] != string.Empty)
            {
                // A failed parse leaves the index at 0, and the same goes for failed timings
                // below, which become zero seconds.
                int.TryParse(sourceStrings[i], out int index);
                i++;
                // SRT timings use a comma before the milliseconds; swapping it for a dot lets
                // TimeSpan read "00:00:01,500" as 1.5 seconds.
                sourceStrings[i] = sourceStrings[i].Replace(',', '.');
                string[] timings = sourceStrings[i].Split(new[] {"-->"}, StringSplitOptions.RemoveEmptyEntries);
                TimeSpan.TryParse(timings[0], out TimeSpan from);
                TimeSpan.TryParse(timings[1], out TimeSpan to);
                i++;
                string text = "";
                while (i < sourceStrings.Length && !string.IsNullOrEmpty(sourceStrings[i]))
                {
                    if (text != string.Empty)
                    {
                        // Multi-line subtitle text is rejoined with CRLF.
                        text += "\r\n";
                    }
                    text += sourceStrings[i];
                    i++;
                }
                
                // Steps past the blank separator line to the next block's index.
                i++;
                result.Add(new SubtitleLine(index, Convert.ToSingle(from.TotalSeconds), Convert.ToSingle(to.TotalSeconds), text));
            }
            
            return result;
        }
    }
}
