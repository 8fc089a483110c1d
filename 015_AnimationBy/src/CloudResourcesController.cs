using System.Collections.Generic;

/// <summary>The game's cloud (remote) config: the level gifts' rewards and the levels where a loot box segment ends.</summary>
public class CloudResourcesController
{
    public static readonly CloudResourcesController instance = new CloudResourcesController();

    public CloudConfig CloudConfigResource { get; } = new CloudConfig();

    public class CloudConfig
    {
        public List<int> LootboxSegmentLevels = new List<int>();

        public List<GiftRewardConfig> GiftRewards = new List<GiftRewardConfig>();

        public GiftRewardConfig GetGiftReward(GiftResource.GiftType type) => GiftRewards.Find(r => r.type == type);
    }
}
