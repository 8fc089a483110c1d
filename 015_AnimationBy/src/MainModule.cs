using UnityEngine;

/// <summary>
/// The app's services as the game code reaches them: the scene's Firebase analytics manager.
/// </summary>
public static class MainModule
{
    public static FirebaseAnalyticsManager FirebaseAnalyticsManager => Object.FindObjectOfType<FirebaseAnalyticsManager>();
}
