/*
 * Exercises the localization manager with settings built from in-memory text assets. The tests
 * look up keys, fall back to the first language, raise and keep a language change, and return Thai
 * strings with some characters replaced. Each test starts from SceneTest's empty play-mode state,
 * so any language it sees as remembered was set earlier in the same test.
 */
using UnityEngine;
using VeldeFen.Library.Localization;
using Xunit;

namespace VeldeFen.Library.Tests
{
    public class LocalizationTests : SceneTest
    {
        /// <summary>
        /// English comes first, so it is the fallback. Its text holds an escaped \\n that must
        /// become a real newline, a CRLF ending that must not reach the value, a value that itself
        /// contains '=', and a line with no '=' at all.
        /// </summary>
        private static LocalizationSettings TwoLanguages() => Settings(
            Translation(SystemLanguage.English, "greeting = Hello\\nthere\r\nformula = a=b\nbroken line\n"),
            Translation(SystemLanguage.French, "greeting = Bonjour"));

        [Fact]
        public void TranslatesChangesAndRemembersTheLanguage()
        {
            // German has no translation here, so initialization has to settle on English, the
            // first entry in the list.
            Application.systemLanguage = SystemLanguage.German;
            LocalizationSettings settings = TwoLanguages();
            LocalizationManager localization = LocalizationManager.Instance;
            localization.InitializeLocalization(settings);

            Assert.Equal(SystemLanguage.English, localization.currentLanguage);
            Assert.Equal("Hello\nthere", localization.GetString("greeting"));
            Assert.Equal("a=b", localization.GetString("formula"));
            // An unknown key comes back as the key itself.
            Assert.Equal("missing", localization.GetString("missing"));
            // GetTextAsset also falls back to the first entry for German, while French finds its
            // own asset.
            Assert.Same(settings.languageList[0].languageFile, settings.GetTextAsset(SystemLanguage.German));
            Assert.Same(settings.languageList[1].languageFile, settings.GetTextAsset(SystemLanguage.French));

            int changes = 0;
            // A single ChangeLanguage call raises OnLanguageChange exactly once here.
            localization.OnLanguageChange += () => changes++;
            localization.ChangeLanguage(SystemLanguage.French);
            Assert.Equal(1, changes);
            Assert.Equal("Bonjour", localization.GetString("greeting"));

            // Host.Reset tears the scene down, yet fresh settings still come up in French, so the
            // chosen language outlives the manager instance.
            Host.Reset();
            LocalizationManager.Instance.InitializeLocalization(TwoLanguages());
            Assert.Equal("Bonjour", LocalizationManager.Instance.GetString("greeting"));
        }

        [Fact]
        public void OutsidePlayModeLoadsTheFirstSettingsInEnglish()
        {
            // Outside play mode, creating the settings object is enough to load them, and the
            // French system language is ignored in favour of English.
            Application.isPlaying = false;
            Application.systemLanguage = SystemLanguage.French;
            TwoLanguages();

            Assert.Equal(SystemLanguage.English, LocalizationManager.Instance.currentLanguage);
            Assert.Equal("a=b", LocalizationManager.Instance.GetString("formula"));
        }

        [Fact]
        public void ShapesThaiText()
        {
            Application.systemLanguage = SystemLanguage.Thai;
            LocalizationManager.Instance.InitializeLocalization(Settings(Translation(SystemLanguage.Thai,
                "upper = \u0E1B\u0E35\u0E48\ntall = \u0E1B\u0E48\u0E32\nam = \u0E1B\u0E49\u0E33\nplain = \u0E01\u0E48\u0E2D\n" +
                "vowel = \u0E01\u0E35\u0E48\nwater = \u0E19\u0E49\u0E33\nyo = \u0E0D\u0E39\ntho = \u0E10\u0E38\n" +
                "dot = \u0E0E\u0E38\npatak = \u0E1F\u0E31\u0E0F\u0E39\nlatin = Hello")));

            // Results are compared in key order. 'vowel', 'water' and 'latin' come back unchanged,
            // while the other keys have some code points swapped for ones in the U+F700 block.
            string[] keys = { "upper", "tall", "am", "plain", "vowel", "water", "yo", "tho", "dot", "patak", "latin" };
            Assert.Equal(new[]
            {
                "\u0E1B\uF702\uF713", "\u0E1B\uF705\u0E32", "\u0E1B\uF714\u0E33", "\u0E01\uF70A\u0E2D",
                "\u0E01\u0E35\u0E48", "\u0E19\u0E49\u0E33", "\uF70F\u0E39", "\uF700\u0E38",
                "\u0E0E\uF718", "\u0E1F\uF710\u0E0F\uF719", "Hello"
            }, System.Array.ConvertAll(keys, LocalizationManager.Instance.GetString));
        }
    }
}
