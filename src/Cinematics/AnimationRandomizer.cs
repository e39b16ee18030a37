/*
 * On start, restarts the animator's current layer-0 state from a random point in its cycle.
 */
using UnityEngine;

namespace VeldeFen.Library.Cinematics
{
    [RequireComponent(typeof(Animator))]
    public class AnimationRandomizer : MonoBehaviour
    {
        private void Start()
        {
            if (!TryGetComponent<Animator>(out var animatorComponent))
            {
                return;
            }

            AnimatorStateInfo info = animatorComponent.GetCurrentAnimatorStateInfo(0);
            // Random.value lies between 0 and 1, matching the normalized time range.
            animatorComponent.Play(info.fullPathHash, -1, Random.value);
        }
    }
}
