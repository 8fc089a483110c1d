using Lean.Touch;
using UnityEngine;

namespace AnimationBy {

    public partial class AnimationByFingerTapState : IAnimationByState, IFingerEvents
    {
        public AnimationBy AnimationBy { get; }

        public AnimationByFingerTapState(AnimationBy animationBy)
        {
            AnimationBy = animationBy;
        }
        
        /// <summary>
        /// Finger down is ignored here. Only a completed tap reacts.
        /// </summary>
        public void OnFingerDown(LeanFinger finger)
        {
        }
        
        /// <summary>
        /// A hit on one of the owner's colliders triggers Play; other objects' colliders do not.
        /// </summary>
        public void OnFingerTap(LeanFinger finger)
        {
            var hit = Physics.Raycast(finger.GetWorldRay(), out var _, Mathf.Infinity);
            
            if (hit == false || AnimationBy.IsHit(finger.GetWorldRay()) == false)
                return;
            
            AnimationBy.Play();
        }
    }

}
