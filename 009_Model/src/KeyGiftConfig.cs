/*
 * Gift config whose reward item is a new KeysCurrency holding m_value keys; each GetGiftItem call
 * builds a fresh one.
 */
using Model.Item;
using UnityEngine;
using ModelItemCurrency = Model.Item.Currency;

[CreateAssetMenu(fileName = "ChestGiftConfig", menuName = AbstractConfig.MenuPathPrefix + "Configs/Currency/ChestGiftConfig")]
public class KeyGiftConfig : GiftConfig
{
    public int m_value;
    
    public override IItem GetGiftItem()
    {
        return new ModelItemCurrency.KeysCurrency(m_value);
    }
}
