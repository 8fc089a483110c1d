/*
 * Gift asset that turns a room item config and its scale and rotation overrides into one
 * customization item, tagged as a special-offer category. GetGiftItem must run before GetItemView
 * returns anything.
 */
using Model.Item;
using Modules.Rooms.Scripts.Cameras;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Modules.Rooms.Scripts.Configs.Gifts
{
    [CreateAssetMenu(fileName = "Decor", menuName = "GiftItems/Decor")]
    public class RoomItemGiftConfig : GiftConfig
    {
        [SerializeField] private RoomItemConfig m_roomItemConfig;
        [Header(" - override ")]
        [SerializeField] private float m_multipleScale;
        [SerializeField] private bool m_needOverrideRotation;
        [SerializeField] private Vector3 m_overrideRotation;

        public RoomItemConfig AssetConfig => m_roomItemConfig;

        private CustomizationRoomItem m_itemConfig;
        
        public override IItem GetGiftItem()
        {
            // Built once and cached, so every call returns the same instance, and later inspector
            // edits to the override fields do not reach it.
            m_itemConfig ??= new CustomizationRoomItem
            {
                Id = m_roomItemConfig.ID,
                Category = ItemCategory.SpecialOffer,
                MultipleScale = m_multipleScale,
                NeedOverrideRotation = m_needOverrideRotation,
                OverrideRotation = m_overrideRotation
            };

            return m_itemConfig;
        }

        public IItemView GetItemView()
        {
            // Null until GetGiftItem has run.
            return m_itemConfig;
        }
    }
}
