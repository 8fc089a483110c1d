/*
 * Sets a trigger on each configured Animator when the owner plays, and counts the completions
 * reported by PlayAnimation behaviours whose tag equals that trigger.
 */
using System;
using System.Linq;
using UnityEngine;

namespace AnimationBy
{
    public class AnimationByAnimators : AnimationBy
    {
        [SerializeField] 
        private AnimatorSettings[] animators;

        private int countCompletedAnimations;
        
        [Serializable]
        private struct AnimatorSettings
        {
            public Animator animator;
            public string trigger;
        }

        protected override void Awake()
        {
            base.Awake();

            OnPlay += OnPlayEvent;
        }
        
        private void OnPlayEvent()
        {
            for (var i = 0; i < animators.Length; i++)
            {
                var animatorSettings = animators[i];

                if (animatorSettings.animator == null)
                    continue;

                if (animatorSettings.animator.isActiveAndEnabled == false)
                    continue;

                var playAnimation = animatorSettings
                    .animator
                    .GetBehaviours<PlayAnimation>()
                    .FirstOrDefault(x => x.Tag == animatorSettings.trigger);

                if (playAnimation != null)
                {
                    // Assignment replaces any earlier handler, so repeated plays add no extra
                    // calls. The count resets at each matched animator, and completions arrive in
                    // later frames, so two matched animators take it from 0 to 2.
                    playAnimation.OnCompleted = OnAnimationCompleted;
                    countCompletedAnimations = 0;
                }
                // The trigger is set even when no tagged behaviour matched.
                animatorSettings.animator.SetTrigger(animatorSettings.trigger);
            }
        }

        private void OnAnimationCompleted()
        {
            countCompletedAnimations++;
        }
    }

}
