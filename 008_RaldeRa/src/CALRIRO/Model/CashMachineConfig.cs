/*
 * Asset listing cash machine levels by number, each with an upgrade cost and income settings.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CALRIRO.Model
{
    [CreateAssetMenu]
    public class CashMachineConfig : ScriptableObject
    {
        public List<LevelItem> Levels;

        public LevelItem GetLevel(int level)
        {
            // First throws when no entry has this number, while TryGetLevel returns false instead;
            // if two entries share a number, both methods take the earlier one.
            return Levels.First(l => l.m_level == level);
        }

        public bool TryGetLevel(int level, out LevelItem item)
        {
            item = Levels.FirstOrDefault(l => l.m_level == level);
            return item != null;
        }
        
        [System.Serializable]
        public class LevelItem
        {
            public int m_level;
            public int m_upgradeCost;
            public int m_incomeValue;
            public int m_incomePeriod;
            public int m_incomeCap;
            public bool m_adUpdate;
            public GiftConfig m_characterItem;
        }
    }
}
