/*
 * Bit flags that pick which analytics back ends receive an event, so values combine with |.
 */
using System;
using Il2CppDummyDll;

[Token(Token = "0x2000005")]
[Flags]
public enum AnalyticsType
{
	[Token(Token = "0x400001B")]
	Facebook = 1,
	[Token(Token = "0x400001C")]
	AppMetrica = 2,
	[Token(Token = "0x400001D")]
	Firebase = 4,
	[Token(Token = "0x400001E")]
	Appsflyer = 8,
	/// <summary>
	/// Firebase | Appsflyer, 4 + 8.
	/// </summary>
	[Token(Token = "0x400001F")]
	UA = 12,
	[Token(Token = "0x4000020")]
	All = 15
}
