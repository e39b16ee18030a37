/*
 * Stores and reads the chosen language as an enum name in PlayerPrefs, and parses it back to
 * SystemLanguage with English as the fallback.
 */
using System;
using UnityEngine;

namespace VeldeFen.Library.Localization
{
    public static class LocalizationUtils
    {
        /// <summary>
        /// The key is prefixed with the application identifier, so each app keeps its own saved
        /// choice.
        /// </summary>
        private static readonly string _LANGUAGE = $"{Application.identifier}.SELECTED_LANGUAGE";

        public static SystemLanguage ParseCurrentLanguage(string lang)
        {
            try
            {
                // Enum.Parse throws on names that are not SystemLanguage members, and the catch
                // turns that into English.
                return ParseEnum<SystemLanguage>(lang);
            }
            catch (Exception)
            {
                return SystemLanguage.English;
            }
        }
        
        private static T ParseEnum<T>(string value)
        {
            return (T) Enum.Parse(typeof(T), value);
        }

        public static string GetCurrentLanguage()
        {
            // Until a choice is saved, the device's system language name is returned.
            return PlayerPrefs.GetString(_LANGUAGE, Application.systemLanguage.ToString());
        }

        public static void SetCurrentLanguage(string newLanguage)
        {
            PlayerPrefs.SetString(_LANGUAGE, newLanguage);
        }
    }

    /// <summary>
    /// Marker attribute for string fields that hold localization keys, as StoryLine's key fields
    /// use it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedTextAttribute : PropertyAttribute
    {
        
    }
}
