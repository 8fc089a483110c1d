/// <summary>
/// Trigger names of the UI buttons' animators.
/// </summary>
public static class UIAnimations
{
  public const string ButtonPointFinger = "ButtonPointFinger";
  public const string ButtonIdle = "ButtonIdle";
}
