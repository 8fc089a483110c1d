using System;
using System.Collections.Generic;
using UniRx;

namespace CALRIRO.Model
{
    public class WorkshopData
    {
        /// <summary>
        /// Id of the toolbox among the upgradable entities.
        /// </summary>
        private const string ToolboxId = "toolbox";

        /// <summary>
        /// Starts at 0, so a fresh save begins at level 0 until progress is loaded.
        /// </summary>
        public IntReactiveProperty Level { get; } = new IntReactiveProperty(0);
        public IntReactiveProperty LevelCoefficient { get; } = new IntReactiveProperty(0);

        public DateTime StartProduceTime { get; set; }
        public DateTime UpgradeWorkshopWatchAdTime { get; set; }
        public DateTime UpgradeRewardWatchAdTime { get; set; }

        public CashMachine.CashMachineData CashMachine = new CashMachine.CashMachineData();

        public IntReactiveProperty CurrentLevelSkin { get; set; } = new IntReactiveProperty(0);
        /// <summary>
        /// Plain list, so nothing here stops the same skin level from being added twice.
        /// </summary>
        public List<int> ReceivedLevelSkins { get; set; } = new List<int>();
        public Dictionary<string, int> EntityLevels { get; set; } = new Dictionary<string, int>();
        
        /// <summary>
        /// The upgradable entities of the level, built from the config by Initialize; their levels are kept in
        /// EntityLevels.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<EntityData> EntityDataList { get; } = new List<EntityData>();

        /// <summary>
        /// Returns true when an entity of the config had no saved level yet (it starts at 0).
        /// </summary>
        public bool Initialize(RaldeRa.Workshop.UpgradeWorkshopEntitiesConfig config)
        {
            var changed = false;
            EntityDataList.Clear();
            foreach (var entity in config.entities)
            {
                if (!EntityLevels.ContainsKey(entity.id))
                {
                    EntityLevels[entity.id] = 0;
                    changed = true;
                }
                EntityDataList.Add(new EntityData(entity, this));
            }
            return changed;
        }

        public void ReceiveLevelSkin(int level)
        {
            if (!ReceivedLevelSkins.Contains(level))
                ReceivedLevelSkins.Add(level);
        }

        public bool IsLevelSkinReceived(int level)
        {
            // Linear search over the list; a repeated level still counts as received.
            return ReceivedLevelSkins.Contains(level);
        }

        public int GetEntityLevel(string id)
        {
            // Ids never stored read as level 0, so a missing entry and a saved zero look the same.
            return EntityLevels.ContainsKey(id) ? EntityLevels[id] : 0;
        }

        public int GetToolboxLevel()
        { 
            return GetEntityLevel(ToolboxId);
        }
    }
}
