/*
 * Callbacks for a Lean Touch finger going down, staying set and lifting.
 */
using Lean.Touch;

namespace InsertChip
{
    public interface IFingerEvents
    {
        void OnFingerDown(LeanFinger finger);
        void OnFingerSet(LeanFinger finger);
        void OnFingerUp(LeanFinger finger);
    }
}
