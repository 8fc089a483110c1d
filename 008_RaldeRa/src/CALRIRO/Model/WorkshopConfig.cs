/*
 * A Unity asset holding per-level workshop entries plus two ad cooldown periods in minutes;
 * callers look up an entry by its level number, getting null when absent or using the Try form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CALRIRO.Model
{
    [CreateAssetMenu(fileName = "WorkshopConfig", menuName = "CALRIRO/Configs/Workshop")]
    public class WorkshopConfig : ScriptableObject
    {
        public List<LevelItem> Levels;
        public int MinIncomeValue;
        [Header("Press for get live")]
        public int UpgradeWorkshopWatchAdPeriodMinutes;
        public int UpgradeRewardWatchAdPeriodMinutes;

        public LevelItem GetLevel(int level)
        {
            // List.Find returns the first matching entry, so with duplicate level numbers the
            // earliest wins, and null comes back when none matches.
            return Levels.Find(l => l.m_level == level);
        }

        public bool TryGetLevel(int level, out LevelItem item)
        {
            item = Levels.Find(l => l.m_level == level);
            return item != null;
        }
        
        [Serializable]
        public class LevelItem
        {
            public int m_level;
            public int m_price;
            public int m_incomeValue;
            public int m_incomePeriod;
            public int m_incomeCap;
            public int m_maxIncomeValue;
            public bool m_adUpdate;
        }
    }
}
