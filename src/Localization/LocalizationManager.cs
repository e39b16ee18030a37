/*
 * Holds the active language and a key-to-text table loaded from that language's file, and serves
 * localized strings through a lazily created singleton. In the editor outside play mode, the
 * singleton initializes itself from the first LocalizationSettings asset found and uses English.
 * In play mode, InitializeLocalization must be called before strings resolve; it uses the saved or
 * system language. ChangeLanguage reloads the table, saves the resolved language through
 * LocalizationUtils, and then notifies OnLanguageChange listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VeldeFen.Library.Localization
{
    public class LocalizationManager : MonoBehaviour
    {
        private static LocalizationManager _INSTANCE;
        public static LocalizationManager Instance
        {
            get
            {
                // The lock keeps concurrent first accesses from creating two handler objects.
                lock (_LOCK)
                {
                    if (_INSTANCE == null)
                    {
                        GameObject handler = new GameObject();
                        _INSTANCE = handler.AddComponent<LocalizationManager>();
                        handler.name = typeof(LocalizationManager) + " (Singleton)";
                        // HideAndDontSave keeps the handler out of the hierarchy and out of saved
                        // scenes.
                        handler.hideFlags = HideFlags.HideAndDontSave;

                        if (!Application.isPlaying)
                        {
                            _INSTANCE.InitializeLocalization(Resources.FindObjectsOfTypeAll<LocalizationSettings>()[0]);
                        }
                        
                        if (Application.isPlaying)
                        {
                            DontDestroyOnLoad(handler);
                        }
                    }
                    
                    return _INSTANCE;
                }
            }
        }

        private Dictionary<string, string> localizedText = null;
        private LocalizationSettings localizationSettings = null;

        public SystemLanguage currentLanguage { get; private set; }

        public event Action OnLanguageChange;
        private static readonly object _LOCK = new object();
        
        
        public void InitializeLocalization(LocalizationSettings locSettings)
        {
            localizationSettings = locSettings;
            // In play mode an unparsable saved name falls back to English; GetLanguage then
            // overwrites currentLanguage with the language actually found.
            currentLanguage = Application.isPlaying ? LocalizationUtils.ParseCurrentLanguage(LocalizationUtils.GetCurrentLanguage()) : SystemLanguage.English;
            LoadLocalizedText(GetLanguage(currentLanguage));
        }

        private void LoadLocalizedText(TextAsset languageFile)
        {
            // The table is replaced rather than cleared, so a null file leaves an empty table and
            // GetString returns keys unchanged.
            localizedText = new Dictionary<string, string>();
            
            if(languageFile == null)
            {
                return;
            }
            
            string[] lines = languageFile.ToString().Split('\n');
            
            for(int i = 0; i < lines.Length; ++i)
            {
                // Only the first '=' separates key from value; for "title = A = B" the key is
                // "title" and the value is "A = B".
                string[] keyAndValue = lines[i].Split('=');

                if(keyAndValue.Length < 2)
                {
                    // Lines without '=' are skipped, and that includes blank lines and a trailing
                    // empty line.
                    continue;
                }

                string value = lines[i];
                
                string newValue = value.Substring(keyAndValue[0].Length+1, value.Length-(keyAndValue[0].Length+1));
                // A literal backslash-n in the file becomes a real line break, and Trim removes
                // the '\r' left by splitting on '\n'.
                newValue = newValue.Replace("\\n", "\n");
                
                // A repeated key makes Add throw, so each key may appear once per file.
                localizedText.Add(keyAndValue[0].Trim(), newValue.Trim());
            }
        }

        public string GetString(string key)
        {
            // A missing key, or a table that was never loaded, returns the key itself.
            string result = key;
            
            if (localizedText?.ContainsKey(key) ?? false)
            {
                result = localizedText[key];
            }

            if (currentLanguage == SystemLanguage.Thai)
            {
                result = ThaiFontAdjuster.Adjust(result);
            }
      
            return result;
        }

        public void ChangeLanguage(SystemLanguage newLanguage)
        {
            LoadLocalizedText(GetLanguage(newLanguage));
            
            // This saves currentLanguage, which GetLanguage has just set to the resolved entry, so
            // an unlisted newLanguage is saved as the first listed language.
            LocalizationUtils.SetCurrentLanguage(currentLanguage.ToString());
            
            OnLanguageChange?.Invoke();
        }

        private TextAsset GetLanguage(SystemLanguage lang)
        {
            // A language with no entry falls back to the first list entry.
            Language al = localizationSettings.languageList.Find(p => p.languageID == lang) ?? localizationSettings.languageList[0];

            currentLanguage = al.languageID;
            
            return al.languageFile;
        }
    }
}
