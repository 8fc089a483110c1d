using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Modules.Rooms.Scripts.Configs
{
    /// <summary>
    /// Decor item that grants reputation; ID links it to gifts and inventory items.
    /// </summary>
    [CreateAssetMenu(fileName = "ReputationItemConfig", menuName = "Customization/Reputation Item")]
    public class RoomItemConfig : ScriptableObject
    {
        [SerializeField] private string m_id;
        [SerializeField] private int m_reputationPoints;
        /// <summary>
        /// Addressable prefab, loaded through Addressables rather than referenced directly.
        /// </summary>
        [SerializeField] private AssetReferenceGameObject m_asset;
        /// <summary>
        /// Scales of the item's 3D preview in a gift: it grows from the default one to the case one.
        /// </summary>
        [SerializeField] private float m_itemDetailScaleDefault = 1f;
        [SerializeField] private float m_itemDetailScaleCase = 1f;
        
        public string ID => this.m_id;
        public AssetReferenceGameObject Asset => m_asset;
        public int ReputationPoints => m_reputationPoints;
        public float ItemDetailScaleDefault => m_itemDetailScaleDefault;
        public float ItemDetailScaleCase => m_itemDetailScaleCase;
    }
}
