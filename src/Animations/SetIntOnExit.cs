/*
 * Sets an animator integer parameter to a fixed, serialized value each time the state carrying
 * this behaviour is exited.
 */
using UnityEngine;

namespace VeldeFen.Library.Animations
{
    public class SetIntOnExit : StateMachineBehaviour
    {
        [SerializeField] private string paramName;
        [SerializeField] private int value;
        
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
        {
            animator.SetInteger(paramName, value);
        }
    }
}
