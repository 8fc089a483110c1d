/*
 * Lootbox settings with a list of reward groups; GenerateRewards draws a short list of distinct
 * reward ids from those groups, always led by DefaultReward.
 */
using System;
using Model.Item;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

[CreateAssetMenu(fileName = "LootboxConfig", menuName = AbstractConfig.MenuPathPrefix + "Configs/LootboxConfig")]
public class LootboxConfig : FirebaseConfig
{
    public int MaxKeys;
    public int MaxChests;
    public int MaxAdViews;
    [RemoteJSONField]
    public List<LootboxReward> Rewards;
    public bool Enabled;
    public string DefaultReward;
    public bool ShowPreview;

    public List<string> GenerateRewards()
    {
        var rewards = new List<string> { DefaultReward };
        var i = 0;
        // Stops at three distinct ids or after ten repeated draws; only repeats count toward the
        // limit, so if the groups hold nothing but DefaultReward the list stays at one id.
        while(rewards.Count < 3 && i < 10)
        {
            var random = GetRandomReward();
            if (!rewards.Contains(random))
            {
                rewards.Add(random);
                continue;
            }

            i++;
        }
        return rewards;
    }

    private string GetRandomReward()
    {
        var group = Rewards[Random.Range(0, Rewards.Count)];
        return group.rewards[Random.Range(0, group.rewards.Count)];
    }
}

[Serializable]
public class LootboxReward
{
    public List<string> rewards;
}
