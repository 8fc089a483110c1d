/*
 * Connects the game to an ad mediation manager reached through MaxManager.Instance, for rewarded
 * videos, interstitials and a banner. Awake sets up a single persistent instance, then
 * InitAdManager starts the ad SDK; OnEnable and OnDisable subscribe to and unsubscribe from its
 * callbacks. The Show methods store the caller's callbacks in fields, and the SDK events later
 * read and clear them through CommonRewardedFinish and CommonInterstitialFinish. A static cooldown
 * timer, counted down in Update, limits how often ShowInterstitial can show. Audio is muted while
 * an ad is open, and ad outcomes and errors are reported as analytics events.
 */
using System;
using System.Collections;
using Storage;
using UnityEngine;

public partial class AdManager : MonoBehaviour
{
	private string YOUR_APP_KEY = "YOUR_IRONSOURCE_APP_KEY";

	public RaldetraAdsData RaldetraAdsData;

	public RaldetraAdsConfig RaldetraAdsConfig;

	/// <summary>
	/// Guards against handling one close twice; RewardedVideoAdOpenedEvent resets it for each new
	/// video.
	/// </summary>
	private bool m_RewardedVideoAdClosed;

	/// <summary>
	/// Set by the SDK's reward callback; decides whether the close runs the success callback.
	/// </summary>
	private bool m_RewardedVideoAdRewarded;

	private string m_rewardedPlacement;

	private Action OnRewardedVideoAdClosedCommonAction;

	private Action OnRewardedVideoAdFinishedCommonAction;

	private Action OnRewardedVideoAdFinishedSuccessAction;

	private Action<IronSourceError> OnRewardedVideoAdErrorAction;

	private Action OnInterstitialAdClosedCommonAction;

	private Action<IronSourceError> OnInterstitialAdErrorAction;

	private Coroutine m_AnalyticSendRewardedClosedCoroutine;

	/// <summary>
	/// Null until ShowBanner or HideBanner is first called; after that it holds the last requested
	/// banner state.
	/// </summary>
	private bool? m_ActiveBanner;

	private bool m_WasFirstInterstitialCountdown;

	private string m_InterstitialPlacement;

	private bool m_isBannerStartLoad;

	/// <summary>
	/// Seconds left before ShowInterstitial may show again. It counts down only once
	/// m_WasFirstInterstitialCountdown is set.
	/// </summary>
	public static float InterstitialTimer { get; private set; }

	public static AdManager Instance { get; private set; }

	public static bool SwipeDone { get; internal set; }

	public static bool IsSkipAd { get; set; }

	public event Action<bool> OnRewardedVideoAvailabilityChangedEvent;

	public event Action OnInterstitialAdReadyEvent;

	private void Awake()
	{
		// Enforces a single instance: a second AdManager destroys its own GameObject, and the
		// first one survives scene loads.
		if (Instance != null)
		{
			if (Instance == this)
			{
				return;
			}
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		InterstitialTimer = RaldetraAdsConfig?.startInterstitialTimeout ?? 60;
		RaldetraAdsData = RaldetraDataController.Instance.RaldetraAdsData;
		RaldetraAdsConfig = ScriptableSingleton<RaldetraAllConfigData>.Instance.RaldetraAdsConfig;
		InitAdManager();
	}

	private void Start()
	{
	}

	public void InitAdManager()
	{
		MaxManager.Instance.Init();
		// The availability event is subscribed here rather than in OnEnable, so it is added once
		// per initialisation.
		MaxManager.Instance.OnRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
		isRewardedVideoAvailable();
		isInterstitialReady();
		InterstitialAdReadyEvent();
		// The handler ignores its argument and asks the SDK to load an interstitial, so calling it
		// with null starts the first load.
		InterstitialAdLoadFailedEvent(null);
	}

	private void LoadBanner()
	{
		MaxManager.Instance.LoadBanner();
	}

	internal bool isRewardedVideoAvailable()
	{
		return MaxManager.Instance.isRewardedVideoAvailable();
	}

	private void OnEnable()
	{
		MaxManager maxManager = MaxManager.Instance;
		maxManager.OnRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		maxManager.OnRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		maxManager.OnRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
		maxManager.OnInterstitialAdReadyEvent += InterstitialAdReadyEvent;
		maxManager.OnInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
		maxManager.OnInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
		maxManager.OnInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
		maxManager.OnBannerAdLoadedEvent += BannerAdLoadedEvent;
		maxManager.OnBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
	}

	private void OnDisable()
	{
		MaxManager maxManager = MaxManager.Instance;
		maxManager.OnRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
		maxManager.OnRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		maxManager.OnRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
		maxManager.OnInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
		maxManager.OnInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
		maxManager.OnInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
		maxManager.OnInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
		maxManager.OnBannerAdLoadedEvent -= BannerAdLoadedEvent;
		maxManager.OnBannerAdLoadFailedEvent -= BannerAdLoadFailedEvent;
	}

	internal void ShowRewardedVideo(Action closedCommonAction, Action finishedCommonAction, Action finishedSuccessAction, Action<IronSourceError> errorAction, string placement)
	{
		OnRewardedVideoAdClosedCommonAction = closedCommonAction;
		OnRewardedVideoAdFinishedCommonAction = finishedCommonAction;
		OnRewardedVideoAdFinishedSuccessAction = finishedSuccessAction;
		OnRewardedVideoAdErrorAction = errorAction;
		m_rewardedPlacement = placement;
		// Only the close handler is passed to the SDK call. Reward, open and failure arrive
		// through the events subscribed in OnEnable.
		MaxManager.Instance.ShowRewardedVideo(RewardedVideoAdClosedEvent, placement);
	}

	private void RewardedVideoAdOpenedEvent()
	{
		m_RewardedVideoAdClosed = false;
		m_RewardedVideoAdRewarded = false;
		MuteAudio(isPaused: true);
		AnalyticsSendRewardedShow();
	}

	private void RewardedVideoAdClosedEvent()
	{
		if (!m_RewardedVideoAdClosed)
		{
			m_RewardedVideoAdClosed = true;
			LoadBanner();
			// Both branches send the same delayed analytics event; only the success flag given to
			// CommonRewardedFinish differs.
			if (m_RewardedVideoAdRewarded)
			{
				CommonRewardedFinish(success: true);
				m_AnalyticSendRewardedClosedCoroutine = StartCoroutine(AnalyticSendRewardedClosedCoroutine());
			}
			else
			{
				CommonRewardedFinish(success: false);
				m_AnalyticSendRewardedClosedCoroutine = StartCoroutine(AnalyticSendRewardedClosedCoroutine());
			}
		}
	}

	private void RewardedVideoAvailabilityChangedEvent(bool available)
	{
		OnRewardedVideoAvailabilityChangedEvent?.Invoke(available);
	}

	private void RewardedVideoAdStartedEvent()
	{
	}

	private void RewardedVideoAdEndedEvent()
	{
	}

	private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		m_RewardedVideoAdRewarded = true;
		// Replaces the placement passed to ShowRewardedVideo with the name the SDK reports, so the
		// close analytics use it.
		m_rewardedPlacement = placement.getPlacementName();
	}

	private void AnalyticsSendRewardedShow()
	{
		AdsAnalytics.VideoShow("MAX", m_rewardedPlacement);
	}

	private void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
		// Kept in a local because CommonRewardedFinish clears OnRewardedVideoAdErrorAction. The
		// error callback still runs, after the close callback.
		Action<IronSourceError> onRewardedVideoAdErrorAction = OnRewardedVideoAdErrorAction;
		CommonRewardedFinish(success: false);
		onRewardedVideoAdErrorAction?.Invoke(error);
		AnalyticsEvent analyticsEvent = new AnalyticsEvent("ads_error");
		analyticsEvent.AddParameter("operation", "show");
		analyticsEvent.AddParameter("code", error.getCode());
		AnalyticsManager.EmitEvent(analyticsEvent, false);
	}

	private void InterstitialAdLoadFailedEvent(IronSourceError error)
	{
		MaxManager.Instance.LoadInterstitial();
	}

	private void InterstitialAdShowSucceededEvent()
	{
		ApplicationHandler.IsInterstitialShow = true;
	}

	private void InterstitialAdShowFailedEvent(IronSourceError error)
	{
		MaxManager.Instance.LoadInterstitial();
		// Read before CommonInterstitialFinish, so the caller's close callback runs before its
		// error callback.
		Action<IronSourceError> onInterstitialAdErrorAction = OnInterstitialAdErrorAction;
		CommonInterstitialFinish();
		onInterstitialAdErrorAction?.Invoke(error);
		AnalyticsEvent analyticsEvent = new AnalyticsEvent("ads_error");
		analyticsEvent.AddParameter("operation", "show");
		analyticsEvent.AddParameter("code", error.getCode());
		AnalyticsManager.EmitEvent(analyticsEvent, false);
	}

	private void InterstitialAdClickedEvent()
	{
	}

	private void InterstitialAdClosedEvent()
	{
		CommonInterstitialFinish();
		LoadBanner();
	}

	private void InterstitialAdReadyEvent()
	{
		OnInterstitialAdReadyEvent?.Invoke();
	}

	private void InterstitialAdOpenedEvent()
	{
	}

	private void BannerAdLoadedEvent()
	{
		AdsAnalytics.BannerShow("MAX");
	}

	private void BannerAdLoadFailedEvent(IronSourceError error)
	{
		// On this path the retry comes after 10 seconds plus up to 30% of the configured delay.
		// For example, a delay of 20 gives 10 to 16 seconds. The flag is then cleared, so only
		// this failure takes this path and sends an error event.
		if (m_isBannerStartLoad)
		{
			int reloadDelay = 10;
			if (RaldetraAdsConfig != null)
			{
				reloadDelay = RaldetraAdsConfig.ReloadBannerAdInSeconds;
			}
			TaskCaller.Instance.CallActionAfterDelay(LoadBanner, 10f + UnityEngine.Random.Range(0f, 0.3f * reloadDelay));
			m_isBannerStartLoad = false;
			AnalyticsEvent analyticsEvent = new AnalyticsEvent("ads_error");
			analyticsEvent.AddParameter("operation", "load");
			analyticsEvent.AddParameter("code", error.getCode());
			AnalyticsManager.EmitEvent(analyticsEvent, false);
		}
		else
		{
			int reloadDelay = 60;
			if (RaldetraAdsConfig != null)
			{
				reloadDelay = RaldetraAdsConfig.ReloadBannerAdInSeconds;
			}
			// A random extra of up to 30% of the delay spreads out retries. With the default of 60
			// the retry comes after 60 to 78 seconds.
			TaskCaller.Instance.CallActionAfterDelay(LoadBanner, reloadDelay + UnityEngine.Random.Range(0f, 0.3f * reloadDelay));
		}
	}

	private void BannerAdClickedEvent()
	{
	}

	private void BannerAdScreenPresentedEvent()
	{
	}

	private void BannerAdScreenDismissedEvent()
	{
	}

	private void BannerAdLeftApplicationEvent()
	{
	}

	public void ShowBanner()
	{
		m_ActiveBanner = true;
		MaxManager.Instance.ShowBanner();
		if (RaldetraAdsConfig != null)
		{
			// The banner is moved to the configured alignment after each show; without a config it
			// keeps its current position.
			MaxManager.Instance.InvokeConfigurateBannerWithNewPosition(RaldetraAdsConfig.BannerHorizontalAlignment, RaldetraAdsConfig.BannerVerticalAlignment);
		}
	}

	public void HideBanner()
	{
		m_ActiveBanner = false;
		MaxManager.Instance.HideBanner();
	}

	private void OnApplicationPause(bool isPaused)
	{
		MuteAudio(isPaused);
	}

	private void Update()
	{
		if (m_WasFirstInterstitialCountdown)
		{
			if (InterstitialTimer > 0f)
			{
				InterstitialTimer -= Time.deltaTime;
			}
		}
		// During the tutorial the cooldown is reset every frame, so it only starts counting once
		// the tutorial is over.
		if (GameSession.isTutorialGoing)
		{
			ClearInterstitialTimer();
		}
	}

	public bool ShowInterstitial(Action onInterstitialClosed = null, Action<IronSourceError> onInterstitialShowError = null, string placement = "")
	{
		if (GameSession.isTutorialGoing)
		{
			return false;
		}
		// The first request starts the start cooldown; none shows until the timer has run out.
		m_WasFirstInterstitialCountdown = true;
		if (InterstitialTimer > 0f)
		{
			return false;
		}
		m_InterstitialPlacement = placement;
		// Audio is muted before showing and restored when the ad finishes. It changes only
		// when ApplicationHandler.MuteMusic is set.
		MuteAudio(isPaused: true);
		OnInterstitialAdClosedCommonAction = onInterstitialClosed;
		OnInterstitialAdErrorAction = onInterstitialShowError;
		// The timer restarts at the configured interstitialTimeout, or 60 seconds without a
		// config. The call returns true without checking here whether an ad is ready.
		InterstitialTimer = RaldetraAdsConfig?.interstitialTimeout ?? 60;
		MaxManager.Instance.ShowInterstitial(InterstitialAdClosedEvent, placement);
		return true;
	}

	public void ClearInterstitialTimer()
	{
		m_WasFirstInterstitialCountdown = false;
		InterstitialTimer = RaldetraAdsConfig?.startInterstitialTimeout ?? 60;
	}

	public bool ShowInterstitialStartSession(Action onInterstitialClosed = null, Action<IronSourceError> onInterstitialShowError = null, string placement = "")
	{
		// This entry point ignores the cooldown timer and does not restart it. It is blocked only
		// during the tutorial on level 1.
		if (GameSession.isTutorialGoing && GameSession.currentLevel == 1)
		{
			return false;
		}
		m_InterstitialPlacement = placement;
		MuteAudio(isPaused: true);
		OnInterstitialAdClosedCommonAction = onInterstitialClosed;
		OnInterstitialAdErrorAction = onInterstitialShowError;
		// Starts the cooldown countdown even when no ad is ready.
		m_WasFirstInterstitialCountdown = true;
		if (MaxManager.Instance.isInterstitialReady())
		{
			MaxManager.Instance.ShowInterstitial(InterstitialAdClosedEvent, placement);
			return true;
		}
		return false;
	}

	private void CommonRewardedFinish(bool success)
	{
		MuteAudio(isPaused: false);
		// Each callback runs in its own try block, so an exception in one is logged and the others
		// still run. The closed and success callbacks are cleared before they are invoked, so each
		// runs at most once.
		try
		{
			Action onRewardedVideoAdClosedCommonAction = OnRewardedVideoAdClosedCommonAction;
			OnRewardedVideoAdClosedCommonAction = null;
			onRewardedVideoAdClosedCommonAction?.Invoke();
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			LoadBanner();
		}
		try
		{
			if (success)
			{
				Action onRewardedVideoAdFinishedSuccessAction = OnRewardedVideoAdFinishedSuccessAction;
				OnRewardedVideoAdFinishedSuccessAction = null;
				onRewardedVideoAdFinishedSuccessAction?.Invoke();
			}
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			LoadBanner();
		}
		try
		{
			OnRewardedVideoAdFinishedCommonAction?.Invoke();
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			LoadBanner();
			// If the common finish callback throws, the method returns early, and that callback
			// and the error callback stay stored.
			return;
		}
		OnRewardedVideoAdFinishedCommonAction = null;
		OnRewardedVideoAdErrorAction = null;
	}

	private void CommonInterstitialFinish()
	{
		ApplicationHandler.IsInterstitialShow = false;
		MuteAudio(isPaused: false);
		try
		{
			OnInterstitialAdClosedCommonAction?.Invoke();
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			LoadBanner();
		}
	}

	internal static void MuteAudio(bool isPaused)
	{
		if (ApplicationHandler.MuteMusic)
		{
			// Volume changes only when ApplicationHandler.MuteMusic is set: 0 while paused or
			// while an ad is open, 1 otherwise.
			AudioListener.volume = isPaused ? 0f : 1f;
		}
	}

	internal bool isInterstitialReady()
	{
		return MaxManager.Instance.isInterstitialReady();
	}

	private IEnumerator AnalyticSendRewardedClosedCoroutine()
	{
		// Sent a frame after the close, once the callbacks of the ad have run.
		yield return null;
		AnalyticsEvent analyticsEvent = new AnalyticsEvent("video_closed");
		analyticsEvent.AddParameter("placement", m_rewardedPlacement);
		analyticsEvent.AddParameter("rewarded", m_RewardedVideoAdRewarded);
		AnalyticsManager.EmitEvent(analyticsEvent, true);
		// Clearing the handle means the field is non-null only while an event is waiting to be
		// sent.
		m_AnalyticSendRewardedClosedCoroutine = null;
	}
}
