/// <summary>How a gift of a kind shows: the delay before it appears.</summary>
[System.Serializable]
public class GiftRewardConfig
{
    public GiftResource.GiftType type;
    public float appearingDelay = 2f;
}
