/*
 * Enables every listed Behaviour when the owner plays; none is disabled again here, and each entry
 * must be non-null.
 */
using UnityEngine;

namespace AnimationBy
{

    public class AnimationByComponents : AnimationBy
    {
        [SerializeField]
        private Behaviour[] components;

        protected override void Awake()
        {
            base.Awake();

            OnPlay += OnPlayEvent;
        }

        private void OnPlayEvent()
        {
            foreach (var behaviour in components)
                behaviour.enabled = true;
        }
    }

}
