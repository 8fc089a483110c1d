/*
 * A Unity asset that groups album items into tabs, each with a name, a sprite and a soft-money
 * amount. It looks up any item by its gift id across all tabs. Each item also carries a type, an
 * order, a group and a prefab.
 */
using System;
using System.Linq;
using UnityEngine;

namespace MetaAlbum.Model
{
    [CreateAssetMenu(menuName = "Configs/Album")]
    public class AlbumConfig : ScriptableObject
    {
        public AlbumItemsData[] AlbumItemsDatas;

        public AlbumItem GetAlbumItem(string itemId)
        {
            // Searches the tabs in array order and returns the first item whose gift id matches,
            // or null if none does, so a duplicate id in a later tab is never returned.
            return AlbumItemsDatas.SelectMany(aid => aid.AlbumItems).FirstOrDefault(ai => ai.giftConfig.m_id == itemId);
        }

        [Serializable]
        public class AlbumItem
        {
            public GiftConfig giftConfig;
            public EAlbumItemType eAlbumItemType;
            public int order;
            public int group;
            public GameObject prefab;

            public override string ToString()
            {
                return $"ItemId[{giftConfig.m_id}] order[{order}]";
            }
        }

        public enum EAlbumItemType
        {
            undefined,
            unlockRandom,
            selectOrBuy,
            selectOnly,
        }

        [Serializable]
        public class AlbumItemsData
        {
            public string tabName;
            public Sprite tabSprite;
            public double softMoneyCount;
            public AlbumItem[] AlbumItems;
        }
    }
}
