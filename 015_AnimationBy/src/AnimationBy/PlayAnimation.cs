/*
 * Animator state behaviour that reports once per state entry when the state's playback reaches its
 * end; AnimationByAnimators finds it by Tag.
 */
using System;
using UnityEngine;

namespace AnimationBy {
    
    public class PlayAnimation : StateMachineBehaviour
    {
        [SerializeField] 
        private string tag;
        private bool wasCalledOnCompleted = false;

        public string Tag => tag;

        public Action OnCompleted { get; set; }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            wasCalledOnCompleted = false;
        }
        
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // normalizedTime passes 1 at the end of the first loop: at 0.98 nothing happens, at
            // 1.02 OnCompleted fires, and at 2.1 the flag blocks it until the state is entered
            // again.
            if (stateInfo.normalizedTime >= 1 && wasCalledOnCompleted == false)
            {
                OnCompleted?.Invoke();
                wasCalledOnCompleted = true;
            }
        }
    }
}
