/*
 * Editor-created gift asset: its gift item is the assigned customization item, with a prefab held
 * alongside it.
 */
using Model;
using Model.Item;
using Model.Item.Workshop;
using UnityEngine;

[CreateAssetMenu(fileName = "CustomizationGiftConfig", menuName = "Raldetra/Configs/CustomizationGiftConfig")]
public class CustomizationGiftConfig : GiftConfig
{
    public CustomizationItem customizationItem;
    public GameObject m_prefab;

    public override IItem GetGiftItem()
    {
        return customizationItem;
    }
}
