using Firebase.Analytics;

/// <summary>Logs the level's analytics events (Firebase), with the level as their parameter.</summary>
public static class LocationCommands
{
    public static void LogEvent(string eventName, string level)
    {
        FirebaseAnalytics.LogEvent(eventName, new Parameter("level", level));
    }
}
