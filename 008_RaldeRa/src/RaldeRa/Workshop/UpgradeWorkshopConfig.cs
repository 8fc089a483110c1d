/*
 * Asset listing the workshop's level skins. Each skin has an xp threshold, currency amounts, an
 * optional perk, materials, a model and a character placement. Lookups by level use First, so the
 * first entry with a matching level wins and a missing level throws. ActivateModelBackground
 * stores a level that GetActiveModel and the getters called without a level then read. Until it is
 * called, that level is 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RaldeRa.Workshop
{
    [CreateAssetMenu(fileName = "UpgradeWorkshop", menuName = "Configs/UpgradeWorkshopConfig", order = 1)]
    public class UpgradeWorkshopConfig : ScriptableObject
    {
        public List<LevelSkin> levelSkins;
        public LevelSkin GetLevelSkin(int level) => levelSkins.First(l => l.level == level);

        /// <summary>
        /// Skin level whose model, background and character pose the screens show.
        /// </summary>
        private int activeLevel;

        // based on experience: the highest skin the xp reaches, and the share of the way to the next one
        public LevelSkinProgress GetLevelSkinProgress(int xp)
        {
            var ordered = levelSkins.OrderBy(l => l.xp).ToList();
            // Below the lowest threshold, this falls back to the lowest skin. It is null only when
            // the list is empty.
            var skin = ordered.LastOrDefault(l => l.xp <= xp) ?? ordered.FirstOrDefault();
            var next = ordered.FirstOrDefault(l => l.xp > xp);
            // With thresholds of 0, 100 and 300 and xp of 150, skin is 100 and next is 300, so
            // progress is (150 - 100) / 200 = 0.25. At or past the top threshold, progress is 1.
            var progress = next == null || skin == null || next.xp == skin.xp ? 1f : Mathf.Clamp01((float)(xp - skin.xp) / (next.xp - skin.xp));
            return new LevelSkinProgress { levelSkin = skin, progress = progress };
        }

        public void ActivateModelBackground(int level) => activeLevel = level;

        public GameObject GetActiveModel() => GetLevelSkin(activeLevel).model;

        /// <summary>
        /// A negative level, including the default of -1, selects the active level.
        /// </summary>
        public Vector3 GetCharacterPosition(int level = -1) => GetLevelSkin(level < 0 ? activeLevel : level).characterPosition;

        public Quaternion GetCharacterRotation(int level = -1) => Quaternion.Euler(GetLevelSkin(level < 0 ? activeLevel : level).characterRotation);

        public UpgradeLevelSkinAnimation GetAnimationModel(int level = -1) => GetLevelSkin(level < 0 ? activeLevel : level).animationModel;
        [System.Serializable]
        public class LevelSkin
        {
            public int level;
            public int xp;
            public CurrencyAmount currencyAmount;
            public LevelSkinPerkConfig perkConfig;
            public List<SkinMaterial> materials;
            
            public GameObject model;
            public Vector3 characterPosition;
            public Vector3 characterRotation;
            public UpgradeLevelSkinAnimation animationModel;

            public string PerkDescription => perkConfig != null ? perkConfig.Description : string.Empty;

        
            public void ApplyMaterials()
            {
                // This writes each texture onto the referenced material itself, so every renderer
                // using that material changes too.
                foreach (var skinMaterial in materials)
                    skinMaterial.material.mainTexture = skinMaterial.texture;
            }
        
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
