/// <summary>
/// The animation a character plays by default: idle or walk.
/// </summary>
public static class SelectAnimation
{
    public enum AnimationState
    {
        Idle,
        Walk
    }

    public static bool IsWalk(AnimationState state) => state == AnimationState.Walk;
}
