/*
 * Thin wrappers over UnityEngine.Debug logging at info, warning and error levels, each with a
 * plain and a format-string variant. Because every method is conditional on DEBUG_ENABLED, calls
 * to them are removed, arguments included, from builds where that symbol is not defined.
 */
using System.Diagnostics;

namespace VeldeFen.Library.Debug
{
    /// <summary>
    /// Class Log is a wrapper for Debug.Log method.
    /// Is saves method calls in Release build.
    /// </summary>
    public static class Log
    {
        [Conditional("DEBUG_ENABLED")]
        public static void D(object logObject)
        {
            UnityEngine.Debug.Log(logObject);
        }

        [Conditional("DEBUG_ENABLED")]
        public static void Df(string format, params object[] args)
        {
            UnityEngine.Debug.LogFormat(format, args);
        }

        [Conditional("DEBUG_ENABLED")]
        public static void W(object logObject)
        {
            UnityEngine.Debug.LogWarning(logObject);
        }

        [Conditional("DEBUG_ENABLED")]
        public static void Wf(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarningFormat(format, args);
        }

        [Conditional("DEBUG_ENABLED")]
        public static void E(object logObject)
        {
            UnityEngine.Debug.LogError(logObject);
        }

        [Conditional("DEBUG_ENABLED")]
        public static void Ef(string format, params object[] args)
        {
            UnityEngine.Debug.LogErrorFormat(format, args);
        }
    }
}
