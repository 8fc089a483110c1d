using Model;
using Model.Item;
using Model.Item.Workshop;
using UnityEngine;

[CreateAssetMenu(fileName = "CustomizationGiftConfig", menuName = "Raldetra/Configs/CustomizationGiftConfig")]
public class CustomizationGiftConfig : GiftConfig
{
    /// <summary>
    /// Private and not serialized, so it is not set from the inspector.
    /// </summary>
    private CustomizationItem customizationItem;
    public GameObject m_prefab;
}
