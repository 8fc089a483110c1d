// ironSource ads SDK (IronSource.Agent): plain stand-in; ads load and show at once, as test ads do, while the host leaves the network a fill.
using UnityEngine;

public class IronSource
{
	private static IronSource s_agent = new IronSource();

	static IronSource()
	{
		EngineHost.Resetting += () => s_agent = new IronSource();
	}

	public static IronSource Agent => s_agent;

	private bool m_hasFill = true;
	private bool m_interstitialLoaded;
	private bool m_interstitialLoading;

	/// <summary>Set by the host: whether the network has an ad to give (false: loads fail and shows fail).</summary>
	public bool HasFill
	{
		get => m_hasFill;
		set
		{
			if (m_hasFill == value)
				return;
			m_hasFill = value;
			IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAvailabilityChangedEvent, value);
		}
	}

	public bool IsBannerLoaded { get; private set; }
	public bool IsBannerDisplayed { get; private set; }

	public void init(string appKey)
	{
		Debug.Log("[IronSource] init " + appKey);
	}

	public void launchTestSuite()
	{
		Debug.Log("[IronSource] test suite launched");
	}

	public bool isRewardedVideoAvailable() => m_hasFill;

	public void showRewardedVideo() => showRewardedVideo("DefaultRewardedVideo");

	public void showRewardedVideo(string placementName)
	{
		if (!m_hasFill)
		{
			IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdShowFailedEvent, NoFill());
			return;
		}
		// The whole rewarded sequence, from opened to closed, is raised inside this call; the real
		// SDK raises these callbacks later, as the ad plays.
		Debug.Log("[IronSource] rewarded video " + placementName);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdOpenedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdStartedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdEndedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdRewardedEvent, new IronSourcePlacement(placementName));
		IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdClosedEvent);
	}

	/// <summary>A load asked for while one is under way is ignored, as the SDK does.</summary>
	public void loadInterstitial()
	{
		if (m_interstitialLoading)
			return;
		m_interstitialLoading = true;
		// The load finishes inside the call, so the loading flag never stays set while a network
		// answer is awaited, as it does with the SDK.
		m_interstitialLoaded = m_hasFill;
		if (m_hasFill)
			IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdReadyEvent);
		else
			IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdLoadFailedEvent, NoFill());
		m_interstitialLoading = false;
	}

	public bool isInterstitialReady() => m_interstitialLoaded;

	public void showInterstitial() => showInterstitial("DefaultInterstitial");

	public void showInterstitial(string placementName)
	{
		if (!m_interstitialLoaded)
		{
			IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdShowFailedEvent, NoFill());
			return;
		}
		m_interstitialLoaded = false;
		Debug.Log("[IronSource] interstitial " + placementName);
		IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdOpenedEvent);
		IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdShowSucceededEvent);
		IronSourceEvents.Raise(IronSourceEvents.onInterstitialAdClosedEvent);
	}

	public void loadBanner()
	{
		IsBannerLoaded = m_hasFill;
		if (m_hasFill)
			IronSourceEvents.Raise(IronSourceEvents.onBannerAdLoadedEvent);
		else
			IronSourceEvents.Raise(IronSourceEvents.onBannerAdLoadFailedEvent, NoFill());
	}

	public void displayBanner() => IsBannerDisplayed = true;

	public void hideBanner() => IsBannerDisplayed = false;

	private static IronSourceError NoFill() => new IronSourceError(509, "No ads to show");
}
