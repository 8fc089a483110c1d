/*
 * Pairs a workshop entity's config with a live view of its level. EntityLevel reads and writes the
 * level in WorkshopData by the entity's id and stores no number itself, so every read shows the
 * latest upgrade.
 */
using RaldeRa.Workshop;

namespace CALRIRO.Model
{
    /// <summary>
    /// An upgradable entity of the workshop and its level, saved in the workshop's data.
    /// </summary>
    public class EntityData
    {
        public UpgradeWorkshopEntitiesConfig.Entity Entity { get; }
        public EntityLevel Level { get; }

        public EntityData(UpgradeWorkshopEntitiesConfig.Entity entity, WorkshopData data)
        {
            Entity = entity;
            Level = new EntityLevel(entity, data);
        }

        public class EntityLevel
        {
            private readonly UpgradeWorkshopEntitiesConfig.Entity m_entity;
            private readonly WorkshopData m_data;

            public EntityLevel(UpgradeWorkshopEntitiesConfig.Entity entity, WorkshopData data)
            {
                m_entity = entity;
                m_data = data;
            }

            public int LevelNumber => m_data.GetEntityLevel(m_entity.id);

            /// <summary>
            /// Finds the config level one above the current one: at level 2 it looks for the entry
            /// with level 3, and returns null when the config has none, which is how CanNextLevelUp
            /// decides.
            /// </summary>
            public UpgradeWorkshopEntitiesConfig.Entity.Level GetNextLevel() => m_entity.levels.Find(l => l.level == LevelNumber + 1);

            public bool CanNextLevelUp() => GetNextLevel() != null;

            /// <summary>
            /// Does not check CanNextLevelUp itself; it writes one above the current level, so 2
            /// becomes 3.
            /// </summary>
            public void Upgrade() => m_data.EntityLevels[m_entity.id] = LevelNumber + 1;
        }
    }
}
