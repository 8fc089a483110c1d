/*
 * Shows a coin gift on the wheel and plays its reveal effects. Initialize writes the coin amount
 * and hides the check mark, ShowFX plays the explode particles and a sound after a delay,
 * UpdateItem reveals the check mark once the gift is applied, and Clear turns off and stops both
 * particle systems.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class CoinsItem : WheelItem
{
    [Inject] private GiftsResources m_GiftsResources;
    [Inject] private AudioManager m_audioManager;
    [SerializeField] private Text m_amount;
    [SerializeField] private Image m_image;
    [SerializeField] private ParticleSystem m_explodeEffect;
    [SerializeField] private ParticleSystem m_shineEffect;
    [SerializeField] private float m_delayBetweenEffects;
    [SerializeField] private Transform m_check;

    public override void Initialize(GiftConfig config, float weight, int wheelStep)
    {
        base.Initialize(config, weight, wheelStep);
        // The config must be a CoinsGiftConfig or this cast throws; a value of 250 is shown as
        // "250".
        m_amount.text = $"{((CoinsGiftConfig)config).m_value}";
        m_check.gameObject.SetActive(false);
    }

    public override void ShowFX()
    {
        // The coroutine runs on this component, so it stops if the object is disabled before the
        // delay ends.
        StartCoroutine(PlayEffects());
    }

    private IEnumerator PlayEffects()
    {
        yield return new WaitForSeconds(m_delayBetweenEffects);
            m_explodeEffect.gameObject.SetActive(true);
            m_explodeEffect.Play();
        m_audioManager.TryPlaySound("WheelItemSolar");
    }

    public override void Clear()
    {
        base.Clear();
        m_explodeEffect.gameObject.SetActive(false);
        m_shineEffect.gameObject.SetActive(false);
        m_explodeEffect.Stop();
        m_shineEffect.Stop();
    }

    public override void UpdateItem()
    {
        base.UpdateItem();
        // Collected once its gift has been given.
        if (m_applied)
        {
            m_check.gameObject.SetActive(true);
        }
    }
}
