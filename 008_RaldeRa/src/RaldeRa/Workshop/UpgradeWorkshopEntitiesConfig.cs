/*
 * Holds per-entity upgrade data as a Unity asset: each entity has an id, an icon and levels
 * carrying xp, price and a mesh prefab, looked up by id and level number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RaldeRa.Workshop
{
	[CreateAssetMenu(fileName = "UpgradeWorkshopEntitiesConfig", menuName = "workshop/UpgradeWorkshopEntitiesConfig", order = 1)]
	public class UpgradeWorkshopEntitiesConfig : ScriptableObject
	{
		public List<UpgradeWorkshopEntitiesConfig.Entity> entities;

		[Serializable]
		public class Entity
		{
			[Serializable]
			public class Level
			{
				public int level;

				public int xp;

				public int currencyAmount;

				public GameObject meshPrefab;
			}

			public string id;

			public Sprite icon;

			public List<UpgradeWorkshopEntitiesConfig.Entity.Level> levels;
		}

		/// <summary>
		/// Returns null when no entity has the id; with duplicate ids, the first match wins.
		/// </summary>
		public Entity GetEntity(string id) => entities.Find(e => e.id == id);

		/// <summary>
		/// The mesh of the entity's level; a level with no entry shows the entity's first mesh.
		/// </summary>
		public GameObject GetMeshWorkshop(Entity entity, int level) => (entity.levels.Find(l => l.level == level) ?? entity.levels[0]).meshPrefab;
	}
}
