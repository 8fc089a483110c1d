/// <summary>
/// Names shared by the game's scripts.
/// </summary>
public static class Constants
{
    /// <summary>The sorting layer that a tool shown as a preview is drawn in.</summary>
    public const string PREVIEW_LAYER = "Preview";
}
