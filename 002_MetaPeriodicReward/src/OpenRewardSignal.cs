/// <summary>
/// Marks the reward opened or closed; while open, the view's timer freezes.
/// </summary>
public class OpenRewardSignal
{
    public bool IsOpening;
}
