/*
 * Lists the screen resolutions that fit the main window's display and groups their refresh rates
 * for settings menus. Each supported mode is parsed from its Resolution string, filtered by a
 * minimum width and the display size, and then keyed by a "WIDTHxHEIGHT" string. resolutionList
 * keeps each key once, in the order first reported, and refreshRates maps each key to the
 * refresh-rate texts seen for it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VeldeFen.Library.Settings
{
    public static class DisplaySettings
    {
        /// <summary>
        /// Both outputs are always new collections, and they stay empty when no mode passes the
        /// filter.
        /// </summary>
        public static void GetResolutionsAndRefreshRate(out List<string> resolutionList,
            out Dictionary<string, List<string>> refreshRates, int minWidthSupported = 0)
        {
            resolutionList = new List<string>();
            refreshRates = new Dictionary<string, List<string>>();

            Resolution[] resolutions = Screen.resolutions;

            int registeredWidth = Screen.mainWindowDisplayInfo.width;
            int registeredHeight = Screen.mainWindowDisplayInfo.height;

            foreach (Resolution resolution in resolutions)
            {
                // A string such as "1920 x 1080 @ 60Hz" splits into "1920 ", " 1080 ", " 60" and a
                // trailing "z", so indexes 0 to 2 hold width, height and rate.
                string[] str = resolution.ToString().Split('x', '@', 'H'); //x = width, @ = refresh rate, H = Hz
                int width = int.Parse(str[0].Trim());
                int height = int.Parse(str[1].Trim());

                // Modes narrower than minWidthSupported, or wider or taller than the main window's
                // display, are dropped.
                if (width < minWidthSupported || width > registeredWidth || height > registeredHeight)
                {
                    continue;
                }

                string resolutionKey = GetResolutionString(width, height);
                if (!refreshRates.ContainsKey(resolutionKey))
                {
                    refreshRates.Add(resolutionKey, new List<string>());
                    // A new key goes into both outputs together, so the list stays in step with
                    // the dictionary's keys.
                    resolutionList.Add(resolutionKey);
                }

                string refreshRate = str[2].Trim();
                refreshRates[resolutionKey].Add(refreshRate);
            }
        }

        public static string GetCurrentResolution()
        {
            // Uses the same format as the keys above, so the result can be matched against
            // resolutionList.
            return GetResolutionString(Screen.width, Screen.height);
        }

        private static string GetResolutionString(int w, int h)
        {
            return string.Format("{0}x{1}", w, h);
        }
    }
}
