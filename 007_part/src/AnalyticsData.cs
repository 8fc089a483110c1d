/*
 * Holds the saved state for the user-acquisition analytics events. It stores when the app was
 * first launched and how many sessions, watched ads and ad clicks were counted. It keeps the
 * highest threshold already reported for sessions, level sets and watched ads. Its flags mark
 * which once-only day and long-session events were already sent.
 */
using System;
using System.Runtime.CompilerServices;
using Il2CppDummyDll;

[Token(Token = "0x2000012")]
public class AnalyticsData
{
	[Token(Token = "0x4000046")]
	[FieldOffset(Offset = "0x8")]
	public DateTime m_firstLaunch;

	/// <summary>
	/// This is the last session threshold reported, not a session count; it is compared with
	/// m_sessionsCount.
	/// </summary>
	[Token(Token = "0x4000047")]
	[FieldOffset(Offset = "0x10")]
	public int m_loggedSession;

	[Token(Token = "0x4000048")]
	[FieldOffset(Offset = "0x14")]
	public int m_sessionsCount;

	[Token(Token = "0x4000049")]
	[FieldOffset(Offset = "0x18")]
	public int m_loggedSet;

	[Token(Token = "0x400004A")]
	[FieldOffset(Offset = "0x1C")]
	public int m_watchedAdsCount;

	[Token(Token = "0x400004B")]
	[FieldOffset(Offset = "0x20")]
	public int m_loggedWatchedAds;

	[Token(Token = "0x400004C")]
	[FieldOffset(Offset = "0x24")]
	public int m_adsClickedCount;

	[Token(Token = "0x400004D")]
	[FieldOffset(Offset = "0x28")]
	public bool m_dayOneEventSended;

	[Token(Token = "0x400004E")]
	[FieldOffset(Offset = "0x29")]
	public bool m_dayOneLongSessionSended;

	[Token(Token = "0x400004F")]
	[FieldOffset(Offset = "0x2A")]
	public bool m_dayTwoLongSessionSended;

	[Token(Token = "0x4000050")]
	[FieldOffset(Offset = "0x2B")]
	public bool m_dayThreeLongSessionSended;

	[Token(Token = "0x4000051")]
	[FieldOffset(Offset = "0x2C")]
	public bool m_longSessionSended;
}
