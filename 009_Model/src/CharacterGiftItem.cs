/*
 * Shows a character gift: after the base stores the config, the icon is looked up by the config's
 * id and two particle effects play in a timed sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using UnityEngine.UI;

public class CharacterGiftItem : GiftItemBase
{
    [SerializeField] private Image m_image;
    [SerializeField] private ParticleSystem m_shineEffect;
    [SerializeField] private ParticleSystem m_explodeEffect;

    /// <summary>
    /// The sprite is the gift's icon from the gifts' resources.
    /// </summary>
    public override void Initialize(GiftConfig config)
    {
        base.Initialize(config);
        var gift = GiftConfig as CharacterGiftConfig;
        if (gift != null) m_image.sprite = m_giftsResources.GetItemIconSprite(gift.m_id);
        // The shine starts 1.3 seconds after Initialize and the explosion 0.5 seconds after that,
        // so 1.8 seconds in.
        StartCoroutine(PlayEffects());
    }

    private IEnumerator PlayEffects()
    {
        yield return new WaitForSeconds(1.3f);
        m_shineEffect.Play();
        yield return new WaitForSeconds(0.5f);
        m_explodeEffect.Play();
    }
}
