/// <summary>
/// Analytics event parameter names.
/// </summary>
public static class AEP
{
	/// <summary>
	/// Keys only. Changing a value here changes the parameter name that every event using it sends.
	/// </summary>
	public const string EVENT_NAME = "event_name";
	public const string CUSTOM_PARAMS = "custom_params";
	public const string SESSION_ID = "session_id";
	public const string LEVEL_NUMBER = "level_number";
	public const string LOCATION = "location";
	public const string TIMESTAMP = "timestamp";
	public const string COINS = "coins";
	public const string IS_BONUS = "is_bonus";
}
