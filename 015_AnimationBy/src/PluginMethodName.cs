/// <summary>The native plugin's methods.</summary>
public enum PluginMethodName
{
    Vibrate,
    ScoreLifetimeEvent,
    CompleteLevel
}
