/// <summary>The remote config's values the game counts against: the ads' cap slots.</summary>
public static class FirebaseDependencies
{
    public static AdCaps AdConfig { get; } = new AdCaps();

    public class AdCaps
    {
        public int CurrentCapSlot1;
        public int CurrentCapSlot2;
    }
}
