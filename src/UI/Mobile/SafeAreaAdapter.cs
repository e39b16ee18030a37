/*
 * Keeps this object's RectTransform fitted to the device safe area. The pixel rectangle from
 * Screen.safeArea becomes anchors that are fractions of the screen size. Each edge is changed only
 * when its flag is set; otherwise the current anchor is kept. LateUpdate checks again every frame,
 * but the anchors change only when the area differs from the last one applied.
 */
using UnityEngine;

namespace VeldeFen.Library.UI.Mobile
{
    /// <summary>
    /// Source: https://pavcreations.com/setup-safe-area-for-different-iphone-models-in-unity/
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class SafeAreaAdapter : MonoBehaviour
    {
        [SerializeField]
        private bool setMinX = true;
        [SerializeField]
        private bool setMaxX = true;
        [SerializeField]
        private bool setMinY = true;
        [SerializeField]
        private bool setMaxY = true;

        private RectTransform _parent;
        /// <summary>
        /// Starting at Rect.zero makes the first non-empty safe area count as a change.
        /// </summary>
        private Rect _previousSafeArea = Rect.zero;

        private void Awake()
        {
            TryGetComponent(out _parent);
            Reload();
        }

        private void LateUpdate()
        {
            Reload();
        }

        private void Reload()
        {
            // Awake runs even on a disabled component, so this check keeps a disabled adapter from
            // moving anchors.
            if (!enabled)
                return;

            if (_previousSafeArea != Screen.safeArea)
                SetupSafeArea(Screen.safeArea);
        }

        private void SetupSafeArea(Rect newSafeArea)
        {
            _previousSafeArea = newSafeArea;

            var anchorMin = newSafeArea.position;
            var anchorMax = newSafeArea.position + newSafeArea.size;
            // Example: on a 1000×2000 screen, a safe area at (0, 100) sized 1000×1800 gives
            // anchorMin (0, 0.05) and anchorMax (1, 0.95).
            anchorMin.x = setMinX ? anchorMin.x / Screen.width : _parent.anchorMin.x;
            anchorMin.y = setMinY ? anchorMin.y / Screen.height : _parent.anchorMin.y;
            anchorMax.x = setMaxX ? anchorMax.x / Screen.width : _parent.anchorMax.x;
            anchorMax.y = setMaxY ? anchorMax.y / Screen.height : _parent.anchorMax.y;

            _parent.anchorMin = anchorMin;
            _parent.anchorMax = anchorMax;
        }
    }
}
