/*
 * Base for one segment of a wheel. A segment holds a gift config, a weight, an optional forced
 * wheel step and a chance range, and tracks whether its gift has been granted. Initialize stores
 * these values and clears the applied flag. Apply grants the gift once through the GetGift
 * component, and Clear only resets the flag. Both refresh the view through UpdateItem, which
 * subclasses extend alongside ShowFX and Clear. Selection is answered by IsForceItem, which
 * matches a positive step, and IsTargetItem, which tests a roll against the range set by
 * SetChances.
 */
using System;
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

[Token(Token = "0x200000B")]
public abstract class WheelItem : MonoBehaviour
{
	// Fields

	[Token(Token = "0x4000049")]
    [FieldOffset(Offset = "0x10")]
[SerializeField]
	private GetGift m_getGift;

	/// <summary>
	/// Colour pairs chosen by index in ApplyColors.
	/// </summary>
	[Token(Token = "0x400004A")]
    [FieldOffset(Offset = "0x14")]
[SerializeField]
private List<ColorSchema> m_colors;

	[Token(Token = "0x400004B")]
    [FieldOffset(Offset = "0x18")]
[SerializeField]
	private Image m_backgroundImage;

	[Token(Token = "0x400004C")]
    [FieldOffset(Offset = "0x1C")]
[SerializeField]
	private Image m_checkImage;

	[Token(Token = "0x400004D")]
    [FieldOffset(Offset = "0x20")]
private GiftConfig m_config;

	/// <summary>
	/// Lower bound of the inclusive chance range tested by IsTargetItem.
	/// </summary>
	[Token(Token = "0x400004E")]
    [FieldOffset(Offset = "0x24")]
public float m_chanceMin;

	[Token(Token = "0x400004F")]
    [FieldOffset(Offset = "0x28")]
public float m_chanceMax;

	/// <summary>
	/// Wheel step at which this item is forced; 0 or a negative value means it is never forced.
	/// </summary>
	[Token(Token = "0x4000050")]
    [FieldOffset(Offset = "0x2C")]
private int m_wheelStep;

	/// <summary>
	/// True once Apply has granted the gift. It is read by UpdateItem and by subclass UpdateItem
	/// overrides.
	/// </summary>
	[Token(Token = "0x4000051")]
    [FieldOffset(Offset = "0x30")]
protected bool m_applied;

	// Properties

	[Token(Token = "0x17000004")]
public float Weight
	{
		[Token(Token = "0x6000037")]
        [Address(RVA = "0x13F15D0", Offset = "0x13F15D0", VA = "0x13F15D0")]
		get;

		// Set only through Initialize, whose default weight is 1.
		[Token(Token = "0x6000038")]
        [Address(RVA = "0x13F15D8", Offset = "0x13F15D8", VA = "0x13F15D8")]
		private set;
	}

	[Token(Token = "0x17000005")]
public int WheelStep
	{
		[Token(Token = "0x6000039")]
		[Address(RVA = "0x13F15E0", Offset = "0x13F15E0", VA = "0x13F15E0")]
		get { return m_wheelStep; }
	}

	[Token(Token = "0x17000006")]
public GetGift GetGift
	{
		[Il2CppDummyDll.AddressAttribute(RVA = "0x13F15E8", Offset = "0x13F15E8", VA = "0x13F15E8")]
		[Token(Token = "0x600003A")]
		get { return m_getGift; }
	}

	[Token(Token = "0x17000007")]
	public GiftConfig GiftConfig
	{
		[Token(Token = "0x600003B")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x13F15F0", Offset = "0x13F15F0", VA = "0x13F15F0")]
		get { return m_config; }
	}

	// Methods

	[Token(Token = "0x600003C")]
    [Address(RVA = "0x13EAFAC", Offset = "0x13EAFAC", VA = "0x13EAFAC", Slot = "4")]
	public virtual void Initialize(GiftConfig config, float weight = 1, int wheelStep = 0)
 {
		m_config = config;
		Weight = weight;
		m_wheelStep = wheelStep;
		m_applied = false;
		// UpdateItem is virtual, so subclass overrides run here, before the rest of a subclass
		// Initialize body.
		UpdateItem();
 }

	[Il2CppDummyDll.AddressAttribute(RVA = "0x13ECDE8", Offset = "0x13ECDE8", VA = "0x13ECDE8")]
	[Token(Token = "0x600003D")]
	public void ApplyColors(int i)
 {
		// i must be a valid index into m_colors, or the list indexer throws
		// ArgumentOutOfRangeException.
		m_backgroundImage.color = m_colors[i].background;
		m_checkImage.color = m_colors[i].check;
 }

	[Address(RVA = "0x13EB154", Offset = "0x13EB154", VA = "0x13EB154", Slot = "5")]
	[Token(Token = "0x600003E")]
	public virtual void Clear()
 {
		// Only the flag is reset; no call is made to m_getGift.
		m_applied = false;
		UpdateItem();
 }

	[Address(RVA = "0x13EB2A4", Offset = "0x13EB2A4", VA = "0x13EB2A4", Slot = "6")]
	[Token(Token = "0x600003F")]
	public virtual void UpdateItem()
 {
		// The check image shows exactly when the gift has been applied.
		m_checkImage.gameObject.SetActive(m_applied);
 }

	[Address(RVA = "0x13F15F8", Offset = "0x13F15F8", VA = "0x13F15F8", Slot = "7")]
	[Token(Token = "0x6000040")]
	public virtual void ShowFX()
 { }

	[Token(Token = "0x6000041")]
    [Address(RVA = "0x13ED280", Offset = "0x13ED280", VA = "0x13ED280")]
	public void SetChances(float chanceMin, float chanceMax)
 {
		// The bounds are stored as given. If chanceMin is greater than chanceMax, IsTargetItem
		// returns false for every value.
		m_chanceMin = chanceMin;
		m_chanceMax = chanceMax;
 }

	[Token(Token = "0x6000042")]
    [Address(RVA = "0x13F15FC", Offset = "0x13F15FC", VA = "0x13F15FC", Slot = "8")]
	public virtual void Apply()
 {
		// A second Apply returns here, so m_getGift.Apply runs at most once between resets.
		if (m_applied)
			return;
		// The flag is set before the grant, so if m_getGift.Apply throws, the item stays marked as
		// applied and is not granted again.
		m_applied = true;
		m_getGift.Apply(m_config);
		UpdateItem();
 }

	/// <summary>
	/// With m_wheelStep 3, IsForceItem(3) is true and IsForceItem(2) is false. With m_wheelStep 0,
	/// it is false for every input, including 0.
	/// </summary>
	[Token(Token = "0x6000043")]
    [Address(RVA = "0x13EF104", Offset = "0x13EF104", VA = "0x13EF104")]
	public bool IsForceItem(int wheelStep)
 { return m_wheelStep > 0 && m_wheelStep == wheelStep; }

	/// <summary>
	/// Both ends count: for the range [0.2, 0.5], the values 0.2 and 0.5 match but 0.51 does not.
	/// Neighbouring items that share a bound both match that value.
	/// </summary>
	[Il2CppDummyDll.AddressAttribute(RVA = "0x13EF1AC", Offset = "0x13EF1AC", VA = "0x13EF1AC")]
	[Token(Token = "0x6000044")]
	public bool IsTargetItem(float chance)
 { return chance >= m_chanceMin && chance <= m_chanceMax; }

	// Nested Types

	[Serializable]
	[Token(Token = "0x200001F")]
	public class ColorSchema
	{
		// Fields

		[Token(Token = "0x400008F")]
        [FieldOffset(Offset = "0x8")]
public Color background;

		/// <summary>
		/// Colour applied to the check image, paired with the background colour of the same entry.
		/// </summary>
		[Token(Token = "0x4000090")]
        [FieldOffset(Offset = "0x18")]
public Color check;
	}
}
