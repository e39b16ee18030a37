/*
 * Asset listing the available languages and their text files, with the first entry used as the
 * fallback for any language not listed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VeldeFen.Library.Localization
{
    [CreateAssetMenu(fileName = "LocalizationSettings", menuName = "Game Tools/Localization Settings", order = 0)]
    public class LocalizationSettings : ScriptableObject
    {
        [SerializeField] public List<Language> languageList;
  
        /// <summary>
        /// Returns the first entry's file when no entry matches; an empty list makes that index
        /// access throw.
        /// </summary>
        public TextAsset GetTextAsset(SystemLanguage language)
        {
            Language found = languageList.Find((Language l) => l.languageID == language);

            if (found != null)
            {
                return found.languageFile;
            }
            else
            {
                return languageList[0].languageFile;
            }
        }
    }
}
