/// <summary>
/// The popups the UI manager shows by type.
/// </summary>
public enum PopupType
{
    BONUS_WIN,
    PROMOTE_LEVEL,
    RATE_US,
    TOOL_ACQUISITION
}
