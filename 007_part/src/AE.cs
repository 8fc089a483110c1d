/// <summary>
/// Analytics event names.
/// </summary>
public static class AE
{
	public const string CUSTOM_EVENT = "custom_event";

	public const string CUSTOM_SESSION_END = "session_end";
}
