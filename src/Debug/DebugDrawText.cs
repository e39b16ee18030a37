/*
 * Shows one debug text label on a screen-space overlay canvas and moves it each frame to follow a
 * world object. The static entry points share a single instance. They first look it up in the
 * scene, inactive objects included, and create it with its own canvas if none is found. Each call
 * then rewrites the label's text, target and offset. Calls compile away unless DEBUG_ENABLED is
 * defined.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using VeldeFen.Library.Utils;
using Debug = UnityEngine.Debug;

namespace VeldeFen.Library.Debug
{
    public class DebugDrawText : MonoBehaviour
	{
		/// <summary>
		/// Only one label exists, so each call replaces the previous message and target.
		/// </summary>
		private static DebugDrawText _INSTANCE;

		private Text textObject;
		private Transform followTransform;
		private Vector3 offset;

		[Conditional("DEBUG_ENABLED")]
		public static void DrawTextOnObject(Transform objectTransform, string message, int fontSize = 20)
		{
			DrawTextOnObject(objectTransform, message, new Vector2(), fontSize);
		}

		[Conditional("DEBUG_ENABLED")]
		public static void DrawTextOnObject(Transform objectTransform, string message, Vector2 offset, int fontSize = 20)
		{
			if (_INSTANCE == null)
			{
				_INSTANCE = FindObjectOfType<DebugDrawText>(true);
				if (_INSTANCE == null)
				{
					var cObject = new GameObject("CanvasForDebug");
                    var canvas = cObject.AddComponent<Canvas>();
                    canvas.renderMode = RenderMode.ScreenSpaceOverlay;
					var tObject = new GameObject("DebugDrawText");
					tObject.transform.SetParent(canvas.transform, false);
                    _INSTANCE = tObject.AddComponent<DebugDrawText>();
					_INSTANCE.textObject = tObject.AddComponent<Text>();
				}
			}

			SetupTextField(fontSize, message);

			_INSTANCE.followTransform = objectTransform;
			// The Vector2 offset becomes a Vector3 with z = 0 and is added to the world position
			// before conversion.
			_INSTANCE.offset = offset;
			_INSTANCE.gameObject.SetActive(true);
		}

		private static void SetupTextField(int fontSize, string message)
		{
            // Zero anchors make anchoredPosition relative to the canvas's bottom-left corner.
            _INSTANCE.textObject.rectTransform.anchorMin = _INSTANCE.textObject.rectTransform.anchorMax = Vector2.zero;
            _INSTANCE.textObject.alignment = TextAnchor.MiddleCenter;
			_INSTANCE.textObject.horizontalOverflow = HorizontalWrapMode.Overflow;
			_INSTANCE.textObject.verticalOverflow = VerticalWrapMode.Overflow;
			_INSTANCE.textObject.fontSize = fontSize;
			_INSTANCE.textObject.text = message;
			_INSTANCE.textObject.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
		}
    
        private void LateUpdate()
        {
            // A destroyed target hides the label until the next call.
            if (followTransform == null)
            {
                gameObject.SetActive(false);
                return;
            }
            textObject.rectTransform.anchoredPosition = PositionConverter.GetViewPosition(followTransform.position + offset, 1.0f);
        }
	}
}
