// ironSource ads SDK (IronSourceEvents): plain stand-in; the SDK's callbacks, raised by the IronSource stand-in.
using System;
using UnityEngine;

public static class IronSourceEvents
{
	/// <summary>
	/// These are public delegate fields rather than the SDK's events, so assigning with = replaces
	/// every other handler.
	/// </summary>
	public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static Action onRewardedVideoAdOpenedEvent;
	public static Action onRewardedVideoAdClosedEvent;
	public static Action onRewardedVideoAdStartedEvent;
	public static Action onRewardedVideoAdEndedEvent;
	public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;
	public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
	public static Action onInterstitialAdReadyEvent;
	public static Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static Action onInterstitialAdOpenedEvent;
	public static Action onInterstitialAdShowSucceededEvent;
	public static Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static Action onInterstitialAdClickedEvent;
	public static Action onInterstitialAdClosedEvent;
	public static Action onBannerAdLoadedEvent;
	public static Action<IronSourceError> onBannerAdLoadFailedEvent;
	public static Action onBannerAdClickedEvent;

	static IronSourceEvents()
	{
		EngineHost.Resetting += () =>
		{
			foreach (var field in typeof(IronSourceEvents).GetFields())
				field.SetValue(null, null);
		};
	}

	internal static void Raise(Action callback) => callback?.Invoke();

	internal static void Raise<T>(Action<T> callback, T arg) => callback?.Invoke(arg);
}
