/*
 * Forwards each play to the UnityEvent set in the inspector; the null check covers an unassigned
 * event.
 */
using Lean.Touch;
using UnityEngine;
using UnityEngine.Events;

namespace AnimationBy {
    public class AnimationByEvent : AnimationBy
    {
        [SerializeField]
        private UnityEvent onPlay;

        protected override void Awake()
        {
            base.Awake();

            OnPlay += () => onPlay?.Invoke();
        }
    }
}
