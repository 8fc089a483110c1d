/// <summary>
/// Tells the view whether the reward UI is up, so the item may show.
/// </summary>
public class ShowRewardSignal
{
    public bool IsShowReward;
}
