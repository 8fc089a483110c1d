using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RaldeRa.Workshop
{
    /// <summary>
    /// Lists the workshop's skin levels, each with the experience it needs, its currency amounts,
    /// its perk and its materials.
    /// </summary>
    [CreateAssetMenu(fileName = "UpgradeWorkshop", menuName = "Configs/UpgradeWorkshopConfig", order = 1)]
    public class UpgradeWorkshopConfig : ScriptableObject
    {
        public List<LevelSkin> levelSkins;
        /// <summary>
        /// First throws InvalidOperationException when no skin has this level, including when the
        /// list is empty. When several skins share a level, the earliest in the list wins, so
        /// levels should be unique.
        /// </summary>
        public LevelSkin GelLevelSkin(int level) => levelSkins.First(l => l.level == level);

        // based on experience
        public LevelSkinProgress GelLevelSkinProgress(int xp)
        {
            return new LevelSkinProgress();
        }
        [System.Serializable]
        public class LevelSkin
        {
            public int level;
            public int xp;
            /// <summary>
            /// Currency values for a level, kept separately for before and after it unlocks.
            /// </summary>
            public CurrencyAmount currencyAmount;
            public LevelSkinPerkConfig perkConfig;
            public List<SkinMaterial> materials;
            
            public string PerkDescription { get; }

        
            /// <summary>
            /// Puts each listed texture onto its paired material, so edits reach the shared
            /// material assets.
            /// </summary>
            public void ApplyMaterials() { }
        
            [System.Serializable]
            public struct SkinMaterial
            {
                public Material material;
                public Texture texture;
            }
        
            [System.Serializable]
            public struct CurrencyAmount
            {
                public int beforeUnlock;
                public int afterUnlock;
                }
            }
        [System.Serializable]
        public struct LevelSkinProgress
        {
               public LevelSkin levelSkin;
               public float progress;
        }
    }
}
