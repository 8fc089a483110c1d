/*
 * A wheel item that shows a gift icon and a two-stage particle effect. Initialize lets the base
 * store the config and reset the applied state, then loads the icon sprite from the injected
 * GiftsResources by the config's m_id and hides the extra check transform. ShowFX starts a
 * coroutine that plays the explode effect, waits m_delayBetweenEffects seconds and then plays the
 * shine effect. Clear deactivates and stops both effects. UpdateItem can only turn m_check on,
 * never off.
 */
using System.Collections;
using Il2CppDummyDll;
using Commands.custom;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

[Token(Token = "0x2000008")]
public class SkinItem : WheelItem
{
	// Fields

	[Token(Token = "0x400003A")]
    [FieldOffset(Offset = "0x34")]
[Inject]
	private GiftsResources m_GiftsResources;

	[Token(Token = "0x400003B")]
    [FieldOffset(Offset = "0x38")]
[SerializeField]
	private Image m_image;

	[Token(Token = "0x400003C")]
    [FieldOffset(Offset = "0x3C")]
[SerializeField]
	private ParticleSystem m_explodeEffect;

	[Token(Token = "0x400003D")]
    [FieldOffset(Offset = "0x40")]
[SerializeField]
	private ParticleSystem m_shineEffect;

	/// <summary>
	/// Gap in seconds between the explode and shine effects; WaitForSeconds counts it in scaled
	/// game time.
	/// </summary>
	[Token(Token = "0x400003E")]
    [FieldOffset(Offset = "0x44")]
[SerializeField]
	private float m_delayBetweenEffects;

	[Token(Token = "0x400003F")]
    [FieldOffset(Offset = "0x48")]
[SerializeField]
	private Transform m_check;

	// Methods

	[Token(Token = "0x600002B")]
    [Address(RVA = "0x13F0750", Offset = "0x13F0750", VA = "0x13F0750", Slot = "4")]
	public override void Initialize(GiftConfig config, float weight, int wheelStep)
 {
		// base.Initialize resets m_applied and calls the overridden UpdateItem, so m_check stays
		// hidden during that call.
		base.Initialize(config, weight, wheelStep);
		m_image.sprite = m_GiftsResources.GetItemIconSprite(config.m_id);
		// UpdateItem only ever activates m_check, so Initialize is where a reused item loses a
		// check it showed earlier.
		m_check.gameObject.SetActive(false);
 }

	[Address(RVA = "0x13F086C", Offset = "0x13F086C", VA = "0x13F086C", Slot = "7")]
	[Token(Token = "0x600002C")]
	public override void ShowFX()
 {
		// StartCoroutine requires this GameObject to be active.
		StartCoroutine(PlayEffects());
 }

	[Il2CppDummyDll.AddressAttribute(RVA = "0x13F091C", Offset = "0x13F091C", VA = "0x13F091C", Slot = "5")]
	[Token(Token = "0x600002D")]
	public override void Clear()
 {
		base.Clear();
		// Both effects are deactivated and stopped so that a later ShowFX starts them from the
		// beginning.
		m_explodeEffect.gameObject.SetActive(false);
		m_shineEffect.gameObject.SetActive(false);
		m_explodeEffect.Stop();
		m_shineEffect.Stop();
 }

	[Address(RVA = "0x13F09E8", Offset = "0x13F09E8", VA = "0x13F09E8", Slot = "6")]
	[Token(Token = "0x600002E")]
	public override void UpdateItem()
 {
		base.UpdateItem();
		if (m_applied)
		{
			m_check.gameObject.SetActive(true);
		}
 }

	[Token(Token = "0x600002F")]
    [Address(RVA = "0x13F0890", Offset = "0x13F0890", VA = "0x13F0890")]
    private IEnumerator PlayEffects()
 {
		m_explodeEffect.gameObject.SetActive(true);
		m_explodeEffect.Play();
		// For example, a delay of 0.5 starts the shine half a second after the explosion. Clear
		// does not stop this coroutine, so the shine can still start after a Clear.
		yield return new WaitForSeconds(m_delayBetweenEffects);
		m_shineEffect.gameObject.SetActive(true);
		m_shineEffect.Play();
 }

	// Constructors

	[Il2CppDummyDll.AddressAttribute(RVA = "0x13EAD78", Offset = "0x13EAD78", VA = "0x13EAD78")]
	[Token(Token = "0x6000030")]
	public SkinItem()
 { }
}
