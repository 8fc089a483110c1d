/*
 * Holds the room prefabs with their upgrade price lists, plus one reputation-item list per room.
 * Editing the room list in the Odin inspector calls GenerateRooms, which grows or trims the
 * read-only info list to the same length. GetRoomFromIndex reads a prefab by position and, like
 * any List indexer, throws for an index outside the list.
 */
using System;
using System.Collections.Generic;
using Modules.Rooms.Scripts.Configs.Gifts;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Modules.Rooms.Scripts.Configs
{
    [CreateAssetMenu(fileName = "RoomsConfig", menuName = "Config/RoomsConfig")]
    public partial class RoomsConfig : ScriptableObject
    {
        [TableList(AlwaysExpanded = true, HideToolbar = true), OnValueChanged(nameof(GenerateRooms))]
        [SerializeField] private List<RoomItem> m_rooms;
        [TableList(AlwaysExpanded = true, HideToolbar = true), ReadOnly]
        [SerializeField] private List<RoomItemInfo> m_roomInfos;

        public List<RoomItem> Rooms => m_rooms;
        public List<RoomItemInfo> RoomInfos => m_roomInfos;

        public AssetReferenceGameObject GetRoomFromIndex(int roomIndex)
        {
            return m_rooms[roomIndex].Asset;
        }

        /// <summary>
        /// Keeps one room info per room, in room order; the reputation items of a kept room stay.
        /// </summary>
        private void GenerateRooms()
        {
            m_roomInfos ??= new List<RoomItemInfo>();
            // Matching is by count and position only. With 3 infos and 5 rooms, infos with
            // RoomIndex 3 and 4 are added; with 5 infos and 3 rooms, RemoveRange(3, 2) drops the
            // last two. A RoomIndex is set when its info is added and never rewritten.
            for (int i = m_roomInfos.Count; i < m_rooms.Count; i++)
                m_roomInfos.Add(new RoomItemInfo { RoomIndex = i, ReputationItemConfigs = new List<RoomItemConfig>() });
            if (m_roomInfos.Count > m_rooms.Count)
                m_roomInfos.RemoveRange(m_rooms.Count, m_roomInfos.Count - m_rooms.Count);
        }
        
        [Serializable]
        public class RoomUpgradeInfo
        {
            [SerializeField] private int m_cost;
            [SerializeField] private bool m_byVideo;

            public int Cost => m_cost;
            public bool ByVideo => m_byVideo;
        }
        
        [Serializable]
        public class RoomItem
        {
            [SerializeField] private AssetReferenceGameObject m_asset;
            [SerializeField] private List<RoomUpgradeInfo> m_upgrades;

            public AssetReferenceGameObject Asset => m_asset;
            public List<RoomUpgradeInfo> Upgrades => m_upgrades;
        }
        
        [Serializable]
        public class RoomItemInfo
        {
            [SerializeField] public int RoomIndex;
            [SerializeField] public List<RoomItemConfig> ReputationItemConfigs;
        }
    }
}
