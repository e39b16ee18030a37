/*
 * Draws debug lines, rays, three-axis marks, circles and arcs through UnityEngine.Debug. Every
 * public method is marked Conditional("DEBUG_ENABLED"), so calls to it are dropped wherever that
 * symbol is not defined. Circles and arcs share DrawArcLine, which builds a polyline in a plane
 * turned to face a given normal. Marks and squares share DrawMark.
 */
using UnityEngine;
using System.Diagnostics;

namespace VeldeFen.Library.Debug
{
    /// <summary>
    /// Debug draws
    /// </summary>
	public static class DebugDraw
	{
        /// <summary>
        /// Draws a single line
        /// </summary>
        [Conditional("DEBUG_ENABLED")]
        public static void Line(Vector3 start, Vector3 end, float duration=0.0f, bool depthTest=true)
        {
            UnityEngine.Debug.DrawLine(start, end, UnityEngine.Color.red, duration, depthTest);
        }

        /// <summary>
        /// Draws a single line
        /// </summary>
        [Conditional("DEBUG_ENABLED")]
        public static void Line(Vector3 start, Vector3 end, Color color, float duration = 0.0f, bool depthTest = true)
        {
            UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
        }

        /// <summary>
        /// Draws a single ray
        /// </summary>
        [Conditional("DEBUG_ENABLED")]
        public static void Ray(Vector3 start, Vector3 dir, Color color, float duration = 0.0f, bool depthTest = true)
        {
            UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
        }

        /// <summary>
        /// Red cross, shown for a single frame since the duration is zero.
        /// </summary>
        [Conditional("DEBUG_ENABLED")]
        public static void Mark(Vector3 position, float size = 1.0f)
        {
            DrawMark(position, UnityEngine.Color.red, size, 0.0f);
        }

        [Conditional("DEBUG_ENABLED")]
        public static void Mark(Vector3 position, Color color, float size = 1.0f, float duration = 0.0f)
        {
            DrawMark(position, color, size, duration);
        }

        /// <summary>
        /// Draws the same three-axis cross as Mark, for one frame.
        /// </summary>
        [Conditional("DEBUG_ENABLED")]
        public static void DrawSquare(Vector3 position, Color color, float size = 1.0f)
        {
            DrawMark(position, color, size, 0.0f);
        }

        /// <summary>
        /// Draws a circle with provided parameters
        /// </summary>
        [Conditional("DEBUG_ENABLED")]
        public static void DrawCircle(Vector3 center, float radius, Vector3 planeUp, Color color, float duration = 0.0f)
        {
            DrawArcLine(center, radius, 0.0f, 360.0f, planeUp, color, duration);
        }

        /// <summary>
        /// Draws an arc with provided parameters
        /// </summary>
        [Conditional("DEBUG_ENABLED")]
        public static void DrawArc(Vector3 center, float radius, float from, float to, Vector3 planeUp, Color color, float duration = 0.0f)
        {
            DrawArcLine(center, radius, from, to, planeUp, color, duration);
        }

        /// <summary>
        /// Places points on a circle in the local XZ plane, measuring angles in degrees from local
        /// X toward local Z, and steps 10 degrees per chord. For example, from 0 to 25 draws 0→10
        /// and 10→20, then a closing chord 20→25. If to is at most from + 10, a single chord from
        /// from to to is drawn.
        /// </summary>
        private static void DrawArcLine(Vector3 center, float radius, float from, float to, Vector3 planeUp, Color color, float duration = 0.0f)
        {
            var up = Quaternion.identity;
            // Rotation that carries world up onto planeUp, so the circle lies perpendicular to
            // planeUp.
            up.SetFromToRotation(Vector3.up, planeUp);

			var a = Mathf.Deg2Rad * from;
			var start = center;
			var first = start + up * new Vector3(radius * Mathf.Cos(a), 0f, radius * Mathf.Sin(a));

			var line = 10;
			var i = from + line;
			while (i < to)
			{
				a = Mathf.Deg2Rad * i;
				var p = start;
				p += up * new Vector3(radius * Mathf.Cos(a), 0f, radius * Mathf.Sin(a));
				UnityEngine.Debug.DrawLine(first, p, color, duration);
				i += line;
				first = p;
			}
			// The closing chord lands exactly on to even when the span is not a multiple of 10.
			a = Mathf.Deg2Rad * to;
			start = center + up * new Vector3(radius * Mathf.Cos(a), 0f, radius * Mathf.Sin(a));
			UnityEngine.Debug.DrawLine(first, start, color, duration);
		}

		/// <summary>
		/// Three lines of length 2 × size cross at position, one along each world axis, unrotated.
		/// </summary>
		private static void DrawMark(Vector3 position, Color color, float size, float duration = 0.0f)
		{
            UnityEngine.Debug.DrawLine(position + size * Vector3.up, position - size * Vector3.up, color, duration);
            UnityEngine.Debug.DrawLine(position + size * Vector3.right, position - size * Vector3.right, color, duration);
            UnityEngine.Debug.DrawLine(position + size * Vector3.forward, position - size * Vector3.forward, color, duration);
        }
	}
}
