using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/BonusLevelsConfig")]
public class BonusLevelsConfig : ScriptableObject
{
    [Serializable]
    public class BonusLevelConfig
    {
        /// <summary>
        /// JSON names differ from the field names, so remote data must use LevelRandomNumber and
        /// GiftId.
        /// </summary>
        [JsonProperty("LevelRandomNumber")]
        public int m_levelNumber;

        [GiftId, JsonProperty("GiftId")]
        public string m_giftId;

        /// <summary>How many bonus levels follow the level.</summary>
        [JsonProperty("AmountOfLevels")]
        public int AmountOfLevels = 1;
    }

    [RemoteJSONField]
    public BonusLevelConfig[] BonusLevels;

    /// <summary>The bonus levels' own levels (the shredder and feet levels).</summary>
    public LevelsConfig PackBonusLevels;

    /// <summary>The bonus levels by level number.</summary>
    public BonusLevelConfig[] SortedBonusLevels => BonusLevels.OrderBy(bl => bl.m_levelNumber).ToArray();
}
