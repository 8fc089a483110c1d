using UniRx;

/// <summary>
/// The level result the player may share: sharing is open while the victory panel is shown, and the
/// panel hands over the fortune wheel's progress it shows.
/// </summary>
public class SnapchatResultSharing
{
    public static readonly BoolReactiveProperty IsSharingAvailable = new BoolReactiveProperty(false);

    public float FortuneWheelProgress { get; private set; }

    public void CreateFortuneWheelProgressBitmap(float progress)
    {
        FortuneWheelProgress = progress;
    }
}
