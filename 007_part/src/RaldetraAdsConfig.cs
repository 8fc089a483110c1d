/*
 * Ad settings kept in a FirebaseConfig asset. They cover interstitial timeouts, when an
 * interstitial may show at app start or before a rate-us prompt, and how the banner loads, retries
 * and is placed on the screen.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200000D")]
[Attribute(Name = "CreateAssetMenuAttribute", RVA = "0x506700", Offset = "0x506700")]
public class RaldetraAdsConfig : FirebaseConfig
{
	[Token(Token = "0x400002B")]
	[FieldOffset(Offset = "0xC")]
	[Attribute(Name = "RemoteIntField", RVA = "0x5068E8", Offset = "0x5068E8")]
	public float startInterstitialTimeout;

	[Token(Token = "0x400002C")]
	[FieldOffset(Offset = "0x10")]
	[Attribute(Name = "RemoteIntField", RVA = "0x50691C", Offset = "0x50691C")]
	public float interstitialTimeout;

	[Token(Token = "0x400002D")]
	[FieldOffset(Offset = "0x14")]
	[Attribute(Name = "RemoteBoolField", RVA = "0x506950", Offset = "0x506950")]
	public bool showInterBeforeRateUs;

	[Token(Token = "0x400002E")]
	[FieldOffset(Offset = "0x15")]
	[Attribute(Name = "RemoteBoolField", RVA = "0x506984", Offset = "0x506984")]
	public bool showInterOnAppStart;

	/// <summary>
	/// Session number used for the app-start interstitial; whether it is inclusive depends on the
	/// code that reads it.
	/// </summary>
	[Token(Token = "0x400002F")]
	[FieldOffset(Offset = "0x18")]
	[Attribute(Name = "RemoteIntField", RVA = "0x5069B8", Offset = "0x5069B8")]
	public int showInterOnStartAfterSession;

	/// <summary>
	/// From here down the fields carry no Remote attribute, unlike the ones above.
	/// </summary>
	[Token(Token = "0x4000030")]
	[FieldOffset(Offset = "0x1C")]
	public bool loadBannerOnStart;

	/// <summary>
	/// Delay before a failed banner load is tried again.
	/// </summary>
	public int ReloadBannerAdInSeconds;

	/// <summary>
	/// Where the banner stands on the screen, from 0 (left, bottom) to 1 (right, top).
	/// </summary>
	public float BannerHorizontalAlignment;

	/// <summary>
	/// The vertical half of the banner position; it uses the range stated on
	/// BannerHorizontalAlignment.
	/// </summary>
	public float BannerVerticalAlignment;
}
