/*
 * Base for components that run an effect when a module starts or when a finger presses or taps one
 * of the object's own colliders. Subclasses add their effect to OnPlay in Awake. StartModule picks
 * a state for the configured trigger kind, caches the child colliders and subscribes the touch
 * handlers, and DeactivateModule unsubscribes them. IsHit and the touch handlers read the collider
 * array that StartModule fills, so StartModule must run before any touch arrives.
 */
using System;
using Core;
using Lean.Touch;
using UnityEngine;
using Zenject;

namespace AnimationBy {

    public class AnimationBy : ModuleClass
    {
        /// <summary>
        /// For Start, StartModule creates no state and subscribes no touch handler.
        /// </summary>
        public enum Type
        {
            Start,
            StartModule,
            FingerDown,
            FingerTap
        }
        
        public IAnimationByState State { get; set; }

        public override ModuleType ModuleType => ModuleType.None;

        [SerializeField]
        private Type type;

        [SerializeField]
        protected bool m_isRotationLock = false;

        public Action OnPlay { get; set; }
        
        private Collider[] colliders;

        protected override void Awake()
        {
            base.Awake();

            // Injection runs at most once: here for StartModule types without rotation lock, in
            // Start when rotation lock is set, and never from this class for other unlocked types.
            if (type == Type.StartModule && m_isRotationLock == false)
            {
                DI.Inject(this);
            }
        }

        protected override void Start()
        {
            if (m_isRotationLock)
            {
                DI.Inject(this);
            }
        }
        public override void StartModule()
        {
            base.StartModule();
            if (type == Type.StartModule)
            {
                State = new AnimationByStartModuleState(this);
            }

            if (type == Type.FingerDown)
            {
                State = new AnimationByFingerDownState(this);
            }

            if (type == Type.FingerTap)
            {
                State = new AnimationByFingerTapState(this);
            }

            // GetComponentsInChildren skips inactive objects by default, so colliders on children
            // activated later are not tested by IsHit.
            colliders = GetComponentsInChildren<Collider>();

            if (State is IModuleEvents moduleEvents)
                moduleEvents.StartModule();
            if (type == Type.FingerDown)
                LeanTouchEvents.Instance.OnFingerDown.AddListener(OnFingerDown);
            if (type == Type.FingerTap)
                LeanTouchEvents.Instance.OnFingerTap.AddListener(OnFingerTap);
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();

            if (LeanTouchEvents.Instance != null)
            {
                LeanTouchEvents.Instance.OnFingerDown.RemoveListener(OnFingerDown);
                LeanTouchEvents.Instance.OnFingerTap.RemoveListener(OnFingerTap);
            }
        }

        public override void Demine()
        {
            base.Demine();

            // Replacing the delegate drops the handlers subclasses added in Awake, so Play does
            // nothing afterwards.
            OnPlay = delegate {  };
        }

        public bool IsHit(Ray ray)
        {
            foreach (var collider in colliders)
            {
                if (collider == null)
                    continue;

                // Collider.Raycast tests only this collider and ignores colliders in front of it,
                // so a ray that reaches another object first still counts.
                if (collider.Raycast(ray, out _, Mathf.Infinity))
                {
                    return true;
                }
            }

            return false;
        }
        
        
        public void Play()
        {
            OnPlay?.Invoke();
        }
        
        private void OnFingerDown(LeanFinger finger)
        {
            // Together with IsHit below, the ray must hit some collider in the scene and also
            // cross one of this object's colliders.
            var hit = Physics.Raycast(finger.GetWorldRay(), out var _, Mathf.Infinity);
            
            if (hit == false)
                return;

            if (finger.HitSomething() && IsHit(finger.GetWorldRay()))
            {
                Play();
            }
        }
        
        private void OnFingerTap(LeanFinger finger)
        {
            var hit = Physics.Raycast(finger.GetWorldRay(), out var _, Mathf.Infinity);
            
            if (hit == false)
                return;

            if (finger.HitSomething() && IsHit(finger.GetWorldRay()))
            {
                Play();
            }
        }
    }
}
