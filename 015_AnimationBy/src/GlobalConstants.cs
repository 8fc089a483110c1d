/// <summary>
/// Values shared by the game's screens.
/// </summary>
public static class GlobalConstants
{
    /// <summary>
    /// Canvas units per screen pixel; the screens' canvas is not scaled.
    /// </summary>
    public const float CANVAS_SCALE = 1f;
}
