using Lean.Touch;
using UnityEngine;

/// <summary>What a finger points at in the world, through the main camera.</summary>
public static class LeanFingerExtensions
{
    public static Ray GetWorldRay(this LeanFinger finger) => Camera.main.ScreenPointToRay(finger.ScreenPosition);

    public static bool HitSomething(this LeanFinger finger) => Physics.Raycast(finger.GetWorldRay(), out _, Mathf.Infinity);
}
