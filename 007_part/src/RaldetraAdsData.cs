/*
 * ScriptableObject asset holding per-app identifiers and keys for the ad and attribution SDKs.
 * These are the bundle id, App Store app id and AppsFlyer key, plus separate IronSource and AdMob
 * ids for Android and iOS.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200000E")]
[Attribute(Name = "CreateAssetMenuAttribute", RVA = "0x506760", Offset = "0x506760")]
public class RaldetraAdsData : ScriptableObject
{
	[Token(Token = "0x4000031")]
	[FieldOffset(Offset = "0xC")]
	public string BundleID;

	[Token(Token = "0x4000032")]
	[FieldOffset(Offset = "0x10")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x5069EC", Offset = "0x5069EC")]
	public string AppstoreAppID;

	[Token(Token = "0x4000033")]
	[FieldOffset(Offset = "0x14")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x506A20", Offset = "0x506A20")]
	public string AppsFlyerKey;

	[Token(Token = "0x4000034")]
	[FieldOffset(Offset = "0x18")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x506A54", Offset = "0x506A54")]
	public string IronSourceAndroidKey;

	/// <summary>
	/// Has no header of its own, so in the inspector it sits under the header placed on
	/// IronSourceAndroidKey.
	/// </summary>
	[Token(Token = "0x4000035")]
	[FieldOffset(Offset = "0x1C")]
	public string IronSourceIosKey;

	[Token(Token = "0x4000036")]
	[FieldOffset(Offset = "0x20")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x506A88", Offset = "0x506A88")]
	public string AdMobIosApplicationId;

	/// <summary>
	/// Shares the header placed on AdMobIosApplicationId in the inspector.
	/// </summary>
	[Token(Token = "0x4000037")]
	[FieldOffset(Offset = "0x24")]
	public string AdMobAndroidApplicationId;
}
