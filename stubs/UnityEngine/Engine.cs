// Stand-in for the Unity engine, not Unity's code: the device, the application, stored
// preferences, assets, the console, cameras, colliders and animators. Setters marked "stand-in
// only" are how a host gives what a device, a build or a scene would hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public struct DisplayInfo
    {
        public int width;
        public int height;
    }

    /// <summary>Stand-in only: the setters, through which the host gives what the device has.</summary>
    public static class Screen
    {
        private static Rect? safe;

        public static Resolution[] resolutions { get; set; } = new Resolution[0];

        public static DisplayInfo mainWindowDisplayInfo { get; set; } = new DisplayInfo { width = 1920, height = 1080 };

        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        /// <summary>The whole screen on a device that sets no safe area.</summary>
        public static Rect safeArea { get => safe ?? new Rect(0, 0, width, height); set => safe = value; }
    }

    /// <summary>Stand-in only: the setters, through which the host says how it runs.</summary>
    public static class Application
    {
        public static bool isPlaying { get; set; } = true;

        public static string identifier { get; set; } = "";

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Unknown;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    /// <summary>One store for the run, as the device's would be.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> store = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) => store[key] = value;

        public static void DeleteAll() => store.Clear();
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> builtin = new Dictionary<string, Object>();

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Live.OfType<T>().ToArray();

        /// <summary>One shared instance per built-in path.</summary>
        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            if (!builtin.TryGetValue(path, out Object resource) || resource == null)
            {
                resource = (T)Activator.CreateInstance(typeof(T), true);
                resource.name = path;
                builtin[path] = resource;
            }
            return (T)resource;
        }
    }

    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text => m_Text;

        public override string ToString() => text;
    }

    public class Font : Object
    {
    }

    /// <summary>The console: each call writes one line to standard output.</summary>
    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "DrawLine {0} {1} {2} {3}", start, end, color, duration));
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "DrawRay {0} {1} {2} {3}", start, dir, color, duration));
        }

        public static void Log(object message) => Console.WriteLine(message ?? "Null");

        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));

        public static void LogWarning(object message) => Log("Warning: " + (message ?? "Null"));

        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));

        public static void LogError(object message) => Log("Error: " + (message ?? "Null"));

        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }

    /// <summary>A perspective camera looking along its transform's forward axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main => Object.Live.OfType<Camera>().FirstOrDefault(c => c.live && c.CompareTag("MainCamera"));

        /// <summary>Pixels from the bottom-left of the screen; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = 0.5f * Screen.height / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(Screen.width * 0.5f + p.x * focal / p.z, Screen.height * 0.5f + p.y * focal / p.z, p.z);
        }
    }

    public class Collider : Component
    {
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }

        public float normalizedTime { get; internal set; }
    }

    /// <summary>Keeps integer parameters by name and the state each layer plays.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public void SetInteger(string name, int value) => integers[name] = value;

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => states.TryGetValue(layerIndex, out AnimatorStateInfo info) ? info : default;

        /// <summary>Layer -1 is the first layer; no normalized time starts the state at 0.</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            states[Math.Max(layer, 0)] = new AnimatorStateInfo
            {
                fullPathHash = stateNameHash,
                normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime
            };
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public enum HorizontalWrapMode
    {
        Wrap, Overflow
    }

    public enum VerticalWrapMode
    {
        Truncate, Overflow
    }
}
