/// <summary>
/// Values shared across the game's screens.
/// </summary>
public static class GlobalConstants
{
    /// <summary>
    /// Canvas units per screen pixel: the canvases scale with the screen, one unit to a pixel.
    /// </summary>
    public const float CANVAS_SCALE = 1f;
}
