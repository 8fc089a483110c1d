/// <summary>The analytics events' names.</summary>
public static class EventHelper
{
    /// <summary>
    /// Each value is the name an event is logged under; editing it changes that name.
    /// </summary>
    public const string PlayerOverallProgress = "player_overall_progress";
    public const string startLevel = "start_level";
    public const string endLevel = "end_level";
    public const string completeLevel = "complete_level";
}
