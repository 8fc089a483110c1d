/// <summary>
/// Timings of the cameras' blends.
/// </summary>
public static class CameraSettings
{
    /// <summary>
    /// Seconds a blend to a workshop level's view takes.
    /// </summary>
    public const float FadeInTime = 1f;
}
