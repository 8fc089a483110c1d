/*
 * Editor-created gift asset whose gift item is the character item assigned in its field.
 */
using Model.Item;
using Model.Item.Workshop;
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterGiftConfig", menuName = "Raldetra/Configs/CharacterGiftConfig")]
public class CharacterGiftConfig : GiftConfig
{
    public CharacterItem characterItem;

    public override IItem GetGiftItem()
    {
        return characterItem;
    }
}
