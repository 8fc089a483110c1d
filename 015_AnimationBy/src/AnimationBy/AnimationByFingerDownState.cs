using Lean.Touch;
using UnityEngine;

namespace AnimationBy {

    public partial class AnimationByFingerDownState : IAnimationByState, IFingerEvents
    {
        public AnimationBy AnimationBy { get; }

        public AnimationByFingerDownState(AnimationBy animationBy)
        {
            AnimationBy = animationBy;
        }
        
        /// <summary>
        /// Any physics hit triggers Play, whichever collider it is. Unlike the base handler, this
        /// does not check the owner's colliders.
        /// </summary>
        public void OnFingerDown(LeanFinger finger)
        {
            var hit = Physics.Raycast(finger.GetWorldRay(), out var _, Mathf.Infinity);
            
            if (hit == false)
                return;
            
            AnimationBy.Play();
        }

        /// <summary>
        /// Taps are ignored in this state. Only finger down reacts.
        /// </summary>
        public void OnFingerTap(LeanFinger finger)
        {
        }
    }

}
