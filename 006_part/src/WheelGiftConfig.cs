/*
 * A config asset that derives from FirebaseConfig and describes post-level fortune wheels. Each
 * wheel in the list has a level number, an optional spin limit, a free flag and gift ids.
 * HasWheelForLevel searches that list by level. GetSpinCount picks a wheel's spin limit, falling
 * back to the asset-wide free or paid maximum. GetConfigState reads the list directly by position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200000A")]
[CreateAssetMenu]
public class WheelGiftConfig : FirebaseConfig
{
	// Fields

	[Token(Token = "0x4000041")]
    [FieldOffset(Offset = "0xC")]
public bool enabled;

	/// <summary>
	/// HasWheelForLevel treats a null list as having no wheels. GetConfigState reads it without
	/// that check.
	/// </summary>
	[Token(Token = "0x4000042")]
    [FieldOffset(Offset = "0x10")]
[RemoteJSONField]
	public List<PostLevelWheels> postLevelsWheels;

	[Token(Token = "0x4000043")]
    [FieldOffset(Offset = "0x14")]
public int m_openWheelLevel;

	/// <summary>
	/// Spin limit used for free wheels whose max_spin_count is null.
	/// </summary>
	[Token(Token = "0x4000044")]
    [FieldOffset(Offset = "0x18")]
public int m_maxTurnWheelCountFree;

	/// <summary>
	/// Spin limit used for non-free wheels whose max_spin_count is null.
	/// </summary>
	[Token(Token = "0x4000045")]
    [FieldOffset(Offset = "0x1C")]
[RemoteIntField]
public int m_maxTurnWheelCount;

	[Token(Token = "0x4000046")]
    [FieldOffset(Offset = "0x20")]
[RemoteIntField]
	public int showIntervalInRandomLevels;

	[Token(Token = "0x4000047")]
    [FieldOffset(Offset = "0x24")]
public string[] alternativeGiftsForDuplicates;

	// Properties

	[Token(Token = "0x17000003")]
public int TriggerLevel
	{
		// The trigger level is the value stored in m_openWheelLevel.
		[Il2CppDummyDll.AddressAttribute(RVA = "0x13F0E58", Offset = "0x13F0E58", VA = "0x13F0E58")]
		[Token(Token = "0x6000033")]
		get { return m_openWheelLevel; }
	}

	// Methods

	[Token(Token = "0x6000034")]
    [Address(RVA = "0x13F0F7C", Offset = "0x13F0F7C", VA = "0x13F0F7C")]
	public bool HasWheelForLevel(int level)
 { return postLevelsWheels != null && postLevelsWheels.Exists(wheel => wheel.level_number == level); }

	/// <summary>
	/// A set max_spin_count wins; otherwise is_free chooses the fallback. For example, null with
	/// is_free true and m_maxTurnWheelCountFree = 3 gives 3, while max_spin_count = 5 gives 5
	/// whatever is_free is.
	/// </summary>
	[Token(Token = "0x6000035")]
    [Address(RVA = "0x13EE10C", Offset = "0x13EE10C", VA = "0x13EE10C")]
	public int GetSpinCount(PostLevelWheels postLevelWheels)
 { return postLevelWheels.max_spin_count ?? (postLevelWheels.is_free ? m_maxTurnWheelCountFree : m_maxTurnWheelCount); }

	/// <summary>
	/// The wheel of a state: the first post-level wheel for the first state, the next for the second.
	/// </summary>
	public PostLevelWheels GetConfigState(FortuneWheelConfigState state)
	{
		// The enum's integer value is used as the list index, so any value at or past Count throws
		// ArgumentOutOfRangeException.
		return postLevelsWheels[(int)state];
	}

	// Nested Types

	[Serializable]
	[Token(Token = "0x200001C")]
	public class PostLevelWheels
	{
		// Fields

		[Token(Token = "0x4000088")]
        [FieldOffset(Offset = "0x8")]
public int level_number;

		/// <summary>The levels played before this wheel comes.</summary>
		public int LevelsCount => level_number;

		/// <summary>
		/// Null means the wheel has no limit of its own, and GetSpinCount falls back to the
		/// asset-wide counts.
		/// </summary>
		[Token(Token = "0x4000089")]
        [FieldOffset(Offset = "0xC")]
[OptionalField]
public int? max_spin_count;

		[Token(Token = "0x400008A")]
        [FieldOffset(Offset = "0x14")]
public bool is_free;

		/// <summary>
		/// May be null; ToString prints an empty gift list in that case.
		/// </summary>
		[Token(Token = "0x400008B")]
        [FieldOffset(Offset = "0x18")]
public string[] gifts;

		// Methods

		[Token(Token = "0x6000087")]
        [Address(RVA = "0x13F11C0", Offset = "0x13F11C0", VA = "0x13F11C0", Slot = "3")]
		public override string ToString()
 { return $"level {level_number}, spins {max_spin_count}, free {is_free}: {string.Join(", ", gifts ?? new string[0])}"; }
	}
}
