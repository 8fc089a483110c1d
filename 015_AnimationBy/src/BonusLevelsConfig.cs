using System;
using Fly.AI.Fortune_Wheel.Structs;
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
    }

    [RemoteJSONField]
    public BonusLevelConfig[] BonusLevels;
}
