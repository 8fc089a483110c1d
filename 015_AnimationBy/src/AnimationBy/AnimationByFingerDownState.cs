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
        /// A hit on one of the owner's colliders triggers Play, as in the base handler.
        /// </summary>
        public void OnFingerDown(LeanFinger finger)
        {
            var hit = Physics.Raycast(finger.GetWorldRay(), out var _, Mathf.Infinity);
            
            if (hit == false || AnimationBy.IsHit(finger.GetWorldRay()) == false)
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
