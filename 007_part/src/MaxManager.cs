using System;
using UnityEngine;

/// <summary>
/// The ad manager's front to the ad network: it starts the network with the app's key, loads and shows
/// the ads, and hands the network's callbacks for the ads it showed itself to its listeners.
/// </summary>
public class MaxManager : SingletonMonoBehaviour<MaxManager>
{
	private bool m_isInited;

	private Action m_onRewardedVideoClosed;

	private Action m_onInterstitialClosed;

	private bool m_isBannerLoaded;

	public float BannerHorizontalAlignment { get; private set; }

	public float BannerVerticalAlignment { get; private set; }

	public event Action<bool> OnRewardedVideoAvailabilityChangedEvent;

	public event Action OnRewardedVideoAdOpenedEvent;

	public event Action<IronSourcePlacement> OnRewardedVideoAdRewardedEvent;

	public event Action<IronSourceError> OnRewardedVideoAdShowFailedEvent;

	public event Action OnInterstitialAdReadyEvent;

	public event Action<IronSourceError> OnInterstitialAdLoadFailedEvent;

	public event Action OnInterstitialAdShowSucceededEvent;

	public event Action<IronSourceError> OnInterstitialAdShowFailedEvent;

	public event Action OnBannerAdLoadedEvent;

	public event Action<IronSourceError> OnBannerAdLoadFailedEvent;

	public void Init()
	{
		if (m_isInited)
		{
			return;
		}
		m_isInited = true;
		RaldetraAdsData data = RaldetraDataController.Instance.RaldetraAdsData;
#if UNITY_ANDROID
		IronSource.Agent.init(data.IronSourceAndroidKey);
#else
		IronSource.Agent.init(data.IronSourceIosKey);
#endif
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += available => OnRewardedVideoAvailabilityChangedEvent?.Invoke(available);
		IronSourceEvents.onRewardedVideoAdOpenedEvent += () => { if (m_onRewardedVideoClosed != null) OnRewardedVideoAdOpenedEvent?.Invoke(); };
		IronSourceEvents.onRewardedVideoAdRewardedEvent += placement => { if (m_onRewardedVideoClosed != null) OnRewardedVideoAdRewardedEvent?.Invoke(placement); };
		IronSourceEvents.onRewardedVideoAdClosedEvent += () => Finish(ref m_onRewardedVideoClosed)?.Invoke();
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += error => { if (Finish(ref m_onRewardedVideoClosed) != null) OnRewardedVideoAdShowFailedEvent?.Invoke(error); };
		IronSourceEvents.onInterstitialAdReadyEvent += () => OnInterstitialAdReadyEvent?.Invoke();
		IronSourceEvents.onInterstitialAdLoadFailedEvent += error => OnInterstitialAdLoadFailedEvent?.Invoke(error);
		IronSourceEvents.onInterstitialAdShowSucceededEvent += () => { if (m_onInterstitialClosed != null) OnInterstitialAdShowSucceededEvent?.Invoke(); };
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += error => { if (Finish(ref m_onInterstitialClosed) != null) OnInterstitialAdShowFailedEvent?.Invoke(error); };
		IronSourceEvents.onBannerAdLoadedEvent += () => { m_isBannerLoaded = true; OnBannerAdLoadedEvent?.Invoke(); };
		IronSourceEvents.onBannerAdLoadFailedEvent += error => OnBannerAdLoadFailedEvent?.Invoke(error);
	}

	public bool isRewardedVideoAvailable()
	{
		return IronSource.Agent.isRewardedVideoAvailable();
	}

	public bool isInterstitialReady()
	{
		return IronSource.Agent.isInterstitialReady();
	}

	/// <summary>The closed action runs once the video has closed; a failed show raises OnRewardedVideoAdShowFailedEvent instead.</summary>
	public void ShowRewardedVideo(Action onClosed, string placement)
	{
		m_onRewardedVideoClosed = onClosed;
		IronSource.Agent.showRewardedVideo(placement);
	}

	/// <summary>The closed action runs once the interstitial has closed; a failed show raises OnInterstitialAdShowFailedEvent instead.</summary>
	public void ShowInterstitial(Action onClosed, string placement)
	{
		m_onInterstitialClosed = onClosed;
		IronSource.Agent.showInterstitial(placement);
	}

	public void LoadInterstitial()
	{
		IronSource.Agent.loadInterstitial();
	}

	public void LoadBanner()
	{
		IronSource.Agent.loadBanner();
	}

	/// <summary>Shows the banner, loading it first if it has not loaded yet.</summary>
	public void ShowBanner()
	{
		IronSource.Agent.displayBanner();
		if (!m_isBannerLoaded)
		{
			LoadBanner();
		}
	}

	public void HideBanner()
	{
		IronSource.Agent.hideBanner();
	}

	public void InvokeConfigurateBannerWithNewPosition(float horizontalAlignment, float verticalAlignment)
	{
		BannerHorizontalAlignment = horizontalAlignment;
		BannerVerticalAlignment = verticalAlignment;
	}

	/// <summary>The next interstitial loads once one has closed.</summary>
	private void InterstitialAdClosedEvent()
	{
		Action onClosed = Finish(ref m_onInterstitialClosed);
		if (onClosed != null)
		{
			LoadInterstitial();
			onClosed();
		}
	}

	private static Action Finish(ref Action pending)
	{
		Action action = pending;
		pending = null;
		return action;
	}
}
