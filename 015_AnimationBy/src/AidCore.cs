using UnityEngine;

/// <summary>
/// Device helpers.
/// </summary>
public static class AidCore
{
    public static void Vibrate()
    {
        Handheld.Vibrate();
    }
}
