using Firebase.Analytics;

/// <summary>Sends the level's analytics events (Firebase).</summary>
public class AnalyticsSender
{
    public static readonly AnalyticsSender Instance = new AnalyticsSender();

    /// <summary>A level is lost; the progression is how far the player got.</summary>
    public void SendLevelFailedWithPowerUp(int levelProgression)
    {
        FirebaseAnalytics.LogEvent("level_failed_with_powerup", new Parameter("progression", levelProgression));
    }
}
