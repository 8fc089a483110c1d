/// <summary>The kinds of gift a level gives.</summary>
public static class GiftResource
{
    public enum GiftType
    {
        Coins,
        Lootbox,
        Tool_1,
        Tool_2
    }
}
