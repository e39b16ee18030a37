// Stand-in for the Unity engine, not Unity's code: events, UI controls, scene loading and the
// TextMeshPro types the library calls, with the behaviour their documentation gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
    }

    /// <summary>Only runtime listeners: a copy starts with none.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IMoveHandler : IEventSystemHandler
    {
        void OnMove(AxisEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class AxisEventData : BaseEventData
    {
        public Vector2 moveVector { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public Font font;
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
    }

    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 normalizedPosition;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string path { get; internal set; }
    }

    /// <summary>
    /// Loads scenes of the build settings by name or path. The load completes at the start of the
    /// next frame, destroying every object not kept with DontDestroyOnLoad. A scene is its path.
    /// </summary>
    public static class SceneManager
    {
        private static string pending;
        private static Scene active;

        public static int sceneCountInBuildSettings => SceneUtility.scenesInBuild.Count;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            pending = SceneUtility.scenesInBuild.Find(p => p == sceneName || p == sceneName + ".unity" || Path.GetFileNameWithoutExtension(p) == sceneName);
            if (pending == null) Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }

        internal static void FinishLoad()
        {
            if (pending == null) return;
            foreach (GameObject go in Object.Live.OfType<GameObject>().Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray())
            {
                Object.Destroy(go);
            }
            active = new Scene { path = pending };
            pending = null;
        }

        internal static void Clear()
        {
            pending = null;
            active = default;
        }
    }

    public static class SceneUtility
    {
        /// <summary>Stand-in only: the scene paths of the build settings, in build order.</summary>
        public static readonly List<string> scenesInBuild = new List<string>();

        public static string GetScenePathByBuildIndex(int buildIndex) => buildIndex >= 0 && buildIndex < scenesInBuild.Count ? scenesInBuild[buildIndex] : "";
    }
}

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>
    /// A click or a submit shows the list: the inactive template is copied, active, under the
    /// dropdown, and its item (the object holding itemText) is copied once per option.
    /// </summary>
    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public RectTransform template;
        public TMP_Text itemText;
        public int value;
        public List<OptionData> options = new List<OptionData>();

        private GameObject list;

        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(text => new OptionData(text)));

        public void ClearOptions()
        {
            options.Clear();
            value = 0;
        }

        public virtual void OnPointerClick(PointerEventData eventData) => Show();

        public virtual void OnSubmit(BaseEventData eventData) => Show();

        /// <summary>Any list shown before is destroyed first; the template's own item stays inactive in the copy.</summary>
        public void Show()
        {
            if (list != null) Destroy(list);
            Transform templateItem = itemText.transform.parent;
            var path = new List<int>();
            for (Transform t = templateItem; t != template; t = t.parent) path.Insert(0, t.GetSiblingIndex());

            list = Instantiate(template.gameObject, transform);
            list.name = "Dropdown List";
            Transform item = list.transform;
            foreach (int index in path) item = item.GetChild(index);
            int label = itemText.transform.GetSiblingIndex();
            foreach (OptionData option in options)
            {
                GameObject entry = Instantiate(item.gameObject, item.parent);
                entry.name = "Item: " + option.text;
                entry.transform.GetChild(label).GetComponent<TMP_Text>().text = option.text;
            }

            if (item.parent is RectTransform content && item is RectTransform size)
            {
                content.sizeDelta = new Vector2(content.sizeDelta.x, size.sizeDelta.y * options.Count);
            }
            item.gameObject.SetActive(false);
            list.SetActive(true);
        }
    }
}
