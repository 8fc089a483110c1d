/*
 * Forwards Lean Touch's static finger down and tap callbacks to this object's UnityEvents, so
 * listeners can be wired in the Inspector. It hooks the static events only while enabled, so a
 * disabled or destroyed relay never fires.
 */
using Lean.Touch;
using UnityEngine;
using UnityEngine.Events;

namespace Core
{
    /// <summary>
    /// The scene's relay of Lean Touch's finger down and tap as UnityEvents; the last enabled one is the
    /// instance.
    /// </summary>
    public class LeanTouchEvents : MonoBehaviour
    {
        [System.Serializable]
        public class LeanFingerEvent : UnityEvent<LeanFinger>
        {
        }

        public static LeanTouchEvents Instance { get; private set; }

        public LeanFingerEvent OnFingerDown = new LeanFingerEvent();
        public LeanFingerEvent OnFingerTap = new LeanFingerEvent();

        private void OnEnable()
        {
            Instance = this;
            LeanTouch.OnFingerDown += RaiseFingerDown;
            LeanTouch.OnFingerTap += RaiseFingerTap;
        }

        private void OnDisable()
        {
            LeanTouch.OnFingerDown -= RaiseFingerDown;
            LeanTouch.OnFingerTap -= RaiseFingerTap;
            // Cleared only when it still names this relay, so disabling an older one leaves a
            // newer Instance in place.
            if (Instance == this)
                Instance = null;
        }

        private void RaiseFingerDown(LeanFinger finger) => OnFingerDown.Invoke(finger);

        private void RaiseFingerTap(LeanFinger finger) => OnFingerTap.Invoke(finger);
    }
}
