/*
 * Shared base for the test classes: it resets the test Host before and after every test and
 * provides factories that build components, events and localization settings the way a scene
 * would. Parallel test runs are switched off for the whole assembly, because every test drives the
 * same static Host, Application and PlayerPrefs state.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using VeldeFen.Library.Localization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeldeFen.Library.Tests
{
    /// <summary>
    /// Each test starts on an empty scene, in play mode, with nothing saved on the device.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        /// <summary>
        /// The reset runs first, then play mode is set and PlayerPrefs are emptied, so a test never
        /// sees what the previous one left behind.
        /// </summary>
        protected SceneTest()
        {
            Host.Reset();
            Application.isPlaying = true;
            PlayerPrefs.DeleteAll();
        }

        public void Dispose() => Host.Reset();

        /// <summary>
        /// The GameObject is deactivated before AddComponent, so the component's Awake waits until
        /// the caller activates it.
        /// </summary>
        protected static T Inactive<T>(Transform parent = null) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.transform.SetParent(parent);
            return go.AddComponent<T>();
        }

        /// <summary>Adds a component and sets its fields before Awake, as a scene would.</summary>
        protected static T Make<T>(Transform parent = null, params object[] fields) where T : Component
        {
            T component = Inactive<T>(parent);
            // fields alternates name and value: { "lineKey", "hello", "duration", 2f } sets two
            // fields. An odd count throws when reading fields[i + 1].
            for (int i = 0; i < fields.Length; i += 2) Host.SetField(component, (string)fields[i], fields[i + 1]);
            // Activation comes only after the fields are set, so Awake already sees them.
            component.gameObject.SetActive(true);
            return component;
        }

        /// <summary>
        /// Compares with Vector2's == operator rather than Equals, and the failure message shows
        /// both values.
        /// </summary>
        protected static void Near(Vector2 expected, Vector2 actual) => Assert.True(expected == actual, $"expected {expected}, got {actual}");

        protected static TextMeshProUGUI Label(Transform parent) => Make<TextMeshProUGUI>(parent);

        protected static UnityEvent Event(Action call)
        {
            var unityEvent = new UnityEvent();
            // The lambda adapts the Action to the UnityAction that AddListener expects.
            unityEvent.AddListener(() => call());
            return unityEvent;
        }

        protected static Language Translation(SystemLanguage id, string text) => new Language { languageID = id, languageFile = new TextAsset(text) };

        /// <summary>
        /// The edit-mode localization test depends on this CreateInstance call, since creating the
        /// settings alone is what loads them there.
        /// </summary>
        protected static LocalizationSettings Settings(params Language[] languages)
        {
            var settings = ScriptableObject.CreateInstance<LocalizationSettings>();
            settings.languageList = new List<Language>(languages);
            return settings;
        }
    }
}
