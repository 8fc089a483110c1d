using Lean.Touch;

namespace AnimationBy
{
    /// <summary>A trigger state that reacts to a finger's down and tap.</summary>
    public interface IFingerEvents
    {
        void OnFingerDown(LeanFinger finger);
        void OnFingerTap(LeanFinger finger);
    }
}
