/// <summary>
/// Names of the animator triggers the wheel sets.
/// </summary>
public static class AnimationNames
{
    public const string isIdle = "isIdle";
    public const string WColorDown = "WColorDown";
    public const string WColorUpBTN = "WColorUpBTN";
}
