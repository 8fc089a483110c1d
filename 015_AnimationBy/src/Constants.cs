/// <summary>
/// Names shared by the game's scripts.
/// </summary>
public static class Constants
{
    /// <summary>The sorting layer that a tool shown as a preview is drawn in.</summary>
    public const string PREVIEW_LAYER = "Preview";

    /// <summary>The coins a solved task module pays.</summary>
    public const int TASK_REWARD = 10;

    /// <summary>The PlayerPrefs key of the soft money saved on the device.</summary>
    public const string KEY_SAVE_MONEY = "key_save_money";
}
