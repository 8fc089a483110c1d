/*
 * Shows a coins gift by writing the config's value as text after the base stores the config.
 */
using TMPro;
using UnityEngine;

public class CoinsGiftItem : GiftItemBase
{
    [SerializeField] private TMP_Text m_text;
    
    public override void Initialize(GiftConfig config)
    {
        base.Initialize(config);
        var gift = GiftConfig as CoinsGiftConfig;
        if(gift != null) m_text.text = gift.m_value.ToString();
    }
}
