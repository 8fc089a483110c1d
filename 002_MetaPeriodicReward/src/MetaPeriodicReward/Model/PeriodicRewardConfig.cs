/*
 * Editor asset listing the periodic rewards in order. Each entry holds inclusive ranges for delay,
 * lifetime and coin count, all drawn again each time the entry is scheduled, and a flag for
 * whether it repeats itself.
 */
using System;
using RaldeRa;
using UnityEngine;

namespace MetaPeriodicReward.Model
{
    [CreateAssetMenu(fileName = nameof(PeriodicRewardConfig), menuName = ConstAsset.REWARD_CONFIG + "/PeriodicReward/" + nameof(PeriodicRewardConfig))]
    public class PeriodicRewardConfig : ScriptableObject
    {
        /// <summary>
        /// Order matters: entry 0 is the first reward and the fallback for unknown ids, and the
        /// array must not be empty.
        /// </summary>
        public PeriodicRewardItem[] PeriodicRewardItemDatas;
        
        [Serializable]
        public class PeriodicRewardItem
        {
            public int Id;
            [Tooltip("Time since last reward until it appears (seconds)")]
            public Index2D DelayTime;
            [Tooltip("Time since reward appearance till despawn (seconds)")]
            public Index2D LifeTime;
            public Index2D RewardCount;
            public bool IsCycle;
        }
    }
}
