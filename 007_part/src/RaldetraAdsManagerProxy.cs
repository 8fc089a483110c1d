/*
 * Gates rewarded-video requests to RaldetraAdsManager so only one plays at a time and the next
 * waits a cooldown after the last one ended. GetCantShow checks, in order, an ad already showing,
 * the cooldown and whether the manager has a video. TryShowRewardedVideo refuses with an
 * IronSourceError when any check fails. Otherwise it sets the showing flag and wraps the caller's
 * callbacks so that closing or finishing clears it and stamps the end time. The two static
 * properties are the only shared state.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000010")]
public static class RaldetraAdsManagerProxy
{
	/// <summary>
	/// Seconds after a rewarded video closes during which no other one starts.
	/// </summary>
	private const float ShowingCooldownSeconds = 5f;

	[Token(Token = "0x6000078")]
	[Address(RVA = "0x141D468", Offset = "0x141D468", VA = "0x141D468")]
	public static CantShowReason GetCantShow()
	{
		if (IsUnderShowing)
		{
			return CantShowReason.UnderShowing;
		}
		// Example: an ad ended at 100.0 s; at 103.2 s the gap of 3.2 is under 5, giving Timer, and
		// from 105.0 s on the check passes.
		if (Time.realtimeSinceStartup - LastShowingTime < ShowingCooldownSeconds)
		{
			return CantShowReason.Timer;
		}
		if (RaldetraAdsManager.Instance == null || !RaldetraAdsManager.Instance.IsRewardedVideoAvailable())
		{
			return CantShowReason.NotAvailable;
		}
		return CantShowReason.None;
	}

	[Token(Token = "0x6000079")]
	[Address(RVA = "0x141D65C", Offset = "0x141D65C", VA = "0x141D65C")]
	public static bool CantShowByTimerOrUnderShowing()
	{
		CantShowReason reason = GetCantShow();
		// NotAvailable is left out, so this is true only while the proxy's own flag or cooldown
		// blocks.
		return reason == CantShowReason.Timer || reason == CantShowReason.UnderShowing;
	}

	[Token(Token = "0x600007A")]
	[Address(RVA = "0x141D6DC", Offset = "0x141D6DC", VA = "0x141D6DC")]
	public static void TryShowRewardedVideo(Action closedCommonAction, Action finishedCommonAction, Action finishedSuccessAction, Action<IronSourceError> errorAction, string placement)
	{
		CantShowReason reason = GetCantShow();
		if (reason != CantShowReason.None)
		{
			// Error code 2 with the reason's name, e.g. "Can't show: Timer"; nothing is shown and
			// both properties stay unchanged.
			errorAction?.Invoke(new IronSourceError(2, "Can't show: " + reason));
			return;
		}
		IsUnderShowing = true;
		// The ad's end is stamped by whichever of its callbacks comes first.
		Action ended = () =>
		{
			// Without this check the later of close and finish would move LastShowingTime forward
			// and lengthen the cooldown.
			if (IsUnderShowing)
			{
				IsUnderShowing = false;
				LastShowingTime = Time.realtimeSinceStartup;
			}
		};
		// The error path clears the flag but leaves LastShowingTime, so a failed show starts no
		// cooldown.
		RaldetraAdsManager.Instance.ShowRewardedVideo(
			() => { ended(); closedCommonAction?.Invoke(); },
			() => { ended(); finishedCommonAction?.Invoke(); },
			finishedSuccessAction,
			error => { IsUnderShowing = false; errorAction?.Invoke(error); },
			placement);
	}

	[Token(Token = "0x17000016")]
	private static bool IsUnderShowing
	{
		[Token(Token = "0x600007B")]
		[Address(RVA = "0x141DB08", Offset = "0x141DB08", VA = "0x141DB08")]
		[Attribute(Name = "CompilerGeneratedAttribute", RVA = "0x506D90", Offset = "0x506D90")]
		get;
		[Token(Token = "0x600007C")]
		[Address(RVA = "0x141DB80", Offset = "0x141DB80", VA = "0x141DB80")]
		[Attribute(Name = "CompilerGeneratedAttribute", RVA = "0x506DA0", Offset = "0x506DA0")]
		set;
	}

	[Token(Token = "0x17000017")]
	private static float LastShowingTime
	{
		[Token(Token = "0x600007D")]
		[Address(RVA = "0x141DBFC", Offset = "0x141DBFC", VA = "0x141DBFC")]
		[Attribute(Name = "CompilerGeneratedAttribute", RVA = "0x506DB0", Offset = "0x506DB0")]
		get;
		[Token(Token = "0x600007E")]
		[Address(RVA = "0x141DC74", Offset = "0x141DC74", VA = "0x141DC74")]
		[Attribute(Name = "CompilerGeneratedAttribute", RVA = "0x506DC0", Offset = "0x506DC0")]
		set;
	}

	[Token(Token = "0x600007F")]
	[Address(RVA = "0x141DCFC", Offset = "0x141DCFC", VA = "0x141DCFC")]
	static RaldetraAdsManagerProxy()
	{
		IsUnderShowing = false;
		// Negative infinity makes the first request pass the timer check whatever the current
		// realtimeSinceStartup is.
		LastShowingTime = float.NegativeInfinity;
	}

	[Token(Token = "0x2000017")]
	public enum CantShowReason
	{
		[Token(Token = "0x4000060")]
		None,
		[Token(Token = "0x4000061")]
		UnderShowing,
		[Token(Token = "0x4000062")]
		NotAvailable,
		[Token(Token = "0x4000063")]
		Timer
	}
}
