/*
 * Serializable pairing of a language text file with the Unity language it holds.
 */
using System;
using UnityEngine;

namespace VeldeFen.Library.Localization
{
    [Serializable]
    public class Language
    {
        public TextAsset languageFile;
        public SystemLanguage languageID;
    }
}
