using UnityEngine;

/// <summary>The level's gifts: the gift the completed level gives and the random gifts offered as a level starts.</summary>
public static class GiftManager
{
    public static GiftResource.GiftType CompleteLevelGiftType = GiftResource.GiftType.Coins;

    /// <summary>The bonus level whose reward is the soldering iron (none: -1).</summary>
    public static int BonusLevelWithRewardSolderingIron = -1;

    public static void CheckForRandomGifts()
    {
        CompleteLevelGiftType = GiftResource.GiftType.Coins;
    }
}
