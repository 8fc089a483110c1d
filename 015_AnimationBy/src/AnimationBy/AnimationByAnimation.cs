/*
 * Plays clips of a legacy Animation component when the owner plays: the named clip, or, with no
 * name, clips from the component's own list.
 */
using UnityEngine;

namespace AnimationBy {
    public class AnimationByAnimation : AnimationBy
    {
        [SerializeField] 
        private Animation _animation;
        
        [SerializeField] 
        private string _animName;

        protected override void Awake()
        {
            base.Awake();

            OnPlay += OnPlayEvent;
        }

        private void OnPlayEvent()
        {
            var anim = _animation;
            
            if (!string.IsNullOrEmpty(_animName))
            {
                // Any clip that is still running blocks a new start.
                if (_animation.isPlaying)
                    return;
             
                _animation.Play(_animName);
                OnAnimationCompleted(anim.isPlaying);
            }
            else
            {
                // Once a clip starts, isPlaying turns true and the next pass returns, so with
                // clips A and B only A is played.
                foreach (AnimationState animState in anim)
                {
                    if (_animation.isPlaying)
                        return;
                
                    _animation.Play(animState.name);
                    OnAnimationCompleted(anim.isPlaying);
                }
            }
        }

        private void OnAnimationCompleted(bool isPlaying)
        {
        }
    }
}
