/*
 * Lists the bonus levels, each with a level number and two gift ids. The fields carry attributes
 * for remote JSON and int values.
 */
using Newtonsoft.Json;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Gifts/PromoteLevelsConfig")]
public class PromoteLevelsConfig : ScriptableObject
{
    /// <summary>
    /// LINQ Max throws on an empty BonusLevels array.
    /// </summary>
    public int MaxLevel => BonusLevels.Max(bl => bl.m_levelNumber);

    [RemoteJSONField]
    public PromoteLevelConfig[] BonusLevels;

    [System.Serializable]
    public class PromoteLevelConfig
    {
        [RemoteIntField] public int m_levelNumber;
        [JsonProperty, GiftId] public string m_mainGiftId;
        [JsonProperty, GiftId] public string m_skinnedGiftId;
    }

    public PromoteLevelConfig GetBonusLevel(int levelNumber)
    {
        // Returns null when no entry matches. If entries share a level number, the first one wins.
        return BonusLevels.FirstOrDefault(bl => bl.m_levelNumber == levelNumber);
    }
}
