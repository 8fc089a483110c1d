using UnityEngine;
using System;

public partial class RaldetraAdsManager : MonoBehaviour
{
	// -- Public Static (Singleton) accessor --

	public static RaldetraAdsManager Instance { get; private set; }

	// -- Fields --

	/// <summary>
	/// In force test mode no ad network is used: shows report success at once.
	/// </summary>
	[SerializeField] private bool m_isForceTestEnabled;

	/// <summary>
	/// A PostOffersManager shown when no interstitial is ready.
	/// </summary>
	[SerializeField] private MonoBehaviour m_postOffer;

	private InterstitialIronSourceCallbacks m_interstitialIronSourceCallbacks = new InterstitialIronSourceCallbacks ();

	private RewardVideoIronSourceCallbacks m_rewardVideoIronSourceCallbacks = new RewardVideoIronSourceCallbacks ();

	private bool m_isRewarded;

	/// <summary>
	/// The callers' actions for the interstitial being shown.
	/// </summary>
	private class InterstitialIronSourceCallbacks
	{
		public Action InterstitialOnClosed;
		public Action<IronSourceError> InterstitialShowError;
		public string CurrentPlacement;
	}

	/// <summary>
	/// The callers' actions for the rewarded video being shown; none is waiting once it has closed or failed.
	/// </summary>
	private class RewardVideoIronSourceCallbacks
	{
		public Action CommonClosedAction;
		public Action CommonFinishedAction;
		public Action FinishedSuccessAction;
		public Action<IronSourceError> ErrorAction;
		public string CurrentPlacement;

		public bool IsWaiting => CommonClosedAction != null || CommonFinishedAction != null || FinishedSuccessAction != null || ErrorAction != null;
	}

	// -- Mono behaviour functions --
	void Awake()
	{
		// Only the first instance becomes Instance; this class does not call DontDestroyOnLoad.
		if (RaldetraAdsManager.Instance == null) 
		{
			RaldetraAdsManager.Instance = this;
		}

		if (m_isForceTestEnabled) 
		{
			return;
		}

		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
	}

	// -- ironSource callbacks: each acts only on an ad this manager was asked to show --

	private void RewardedVideoAdOpenedEvent()
	{
		if (m_rewardVideoIronSourceCallbacks.IsWaiting) 
		{
			m_isRewarded = false;
			AdManager.MuteAudio (true);
			AdsAnalytics.VideoShow ("ironSource", m_rewardVideoIronSourceCallbacks.CurrentPlacement);
		}
	}

	private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		m_isRewarded = true;
	}

	private void RewardedVideoAdClosedEvent()
	{
		var callbacks = m_rewardVideoIronSourceCallbacks;
		if (!callbacks.IsWaiting) 
		{
			return;
		}
		m_rewardVideoIronSourceCallbacks = new RewardVideoIronSourceCallbacks ();
		AdManager.MuteAudio (false);
		callbacks.CommonClosedAction?.Invoke ();
		if (m_isRewarded) 
		{
			callbacks.FinishedSuccessAction?.Invoke ();
		}
		callbacks.CommonFinishedAction?.Invoke ();
	}

	private void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
		var callbacks = m_rewardVideoIronSourceCallbacks;
		if (!callbacks.IsWaiting) 
		{
			return;
		}
		m_rewardVideoIronSourceCallbacks = new RewardVideoIronSourceCallbacks ();
		AdManager.MuteAudio (false);
		callbacks.ErrorAction?.Invoke (error);
	}

	private void InterstitialAdClosedEvent()
	{
		var callbacks = m_interstitialIronSourceCallbacks;
		m_interstitialIronSourceCallbacks = new InterstitialIronSourceCallbacks ();
		callbacks.InterstitialOnClosed?.Invoke ();
	}

	private void InterstitialAdShowFailedEvent(IronSourceError error)
	{
		var callbacks = m_interstitialIronSourceCallbacks;
		m_interstitialIronSourceCallbacks = new InterstitialIronSourceCallbacks ();
		callbacks.InterstitialShowError?.Invoke (error);
	}

	/**
	 * Checks if the interstitial ad is available to show
	 * @return - true means it is ready to show
	 */
	public bool IsInterstitialAvailable()
	{
		return IronSource.Agent.isInterstitialReady(); 
	}

	/**
	 * Show full screen interstitial ad
	 * @param onInterstitialClosed is an action that will be called after ad is closed
	 * @param onInterstitialShowError is an action that will be called if there are some have problems with interstitial ad showing
	 * @param placement is an argument of ironsource env
	 * @return - true means everything is fine and ad was started to show
	 */
	public bool ShowInterstitial(Action onInterstitialClosed = null, Action<IronSourceError> onInterstitialShowError = null, string placement = "")
	{
		// In force test mode no ad is shown; the closed callback runs at once and the call reports
		// success.
		if (m_isForceTestEnabled) 
		{
			if (onInterstitialClosed != null) 
			{
				onInterstitialClosed ();
			}

			return true;
		}

		if (IsInterstitialAvailable ()) 
		{
			// The callbacks are stored before showing, since the ironSource handlers read them
			// when the ad closes or fails.
			m_interstitialIronSourceCallbacks.InterstitialOnClosed = onInterstitialClosed;
			m_interstitialIronSourceCallbacks.InterstitialShowError = onInterstitialShowError;
			m_interstitialIronSourceCallbacks.CurrentPlacement = placement;
			IronSource.Agent.showInterstitial ();

			return true;
		} 
		else 
		{
			// With no interstitial ready, an in-house offer is tried; it gets the same close
			// callback.
			if (m_postOffer) 
			{
				var postOffersManager = (PostOffersManager)m_postOffer;
				if (postOffersManager.ShowOffer (onInterstitialClosed)) 
				{
					return true;
				} 
			}

			if (onInterstitialShowError != null) 
			{
				// The error callback runs only if neither an ad nor an offer could be shown.
				onInterstitialShowError (new IronSourceError (2, "Ad is not ready"));
			}

			return false;
		}

	}

	/// <summary>
	/// Same as ShowInterstitial, but it ignores force test mode and always asks ironSource.
	/// </summary>
	public bool ShowInterstitialStartSession(Action onInterstitialClosed = null, Action<IronSourceError> onInterstitialShowError = null, string placement = "")
	{
		if (IsInterstitialAvailable ()) 
		{
			m_interstitialIronSourceCallbacks.InterstitialOnClosed = onInterstitialClosed;
			m_interstitialIronSourceCallbacks.InterstitialShowError = onInterstitialShowError;
			m_interstitialIronSourceCallbacks.CurrentPlacement = placement;
			IronSource.Agent.showInterstitial ();

			return true;
		} 
		else 
		{
			if (m_postOffer) 
			{
				var postOffersManager = (PostOffersManager)m_postOffer;
				if (postOffersManager.ShowOffer (onInterstitialClosed)) 
				{
					return true;
				} 
			}

			if (onInterstitialShowError != null) 
			{
				onInterstitialShowError (new IronSourceError (2, "Ad is not ready"));
			}
			return false;
		}

	}

	/**
	 * Checks if the rewarded ad is available to show
	 * @return - true means it is ready to show
	 */
	public bool IsRewardedVideoAvailable()
	{
		return IronSource.Agent.isRewardedVideoAvailable (); 
	}

	/**
	 * Show rewarded ad
	 * @param closedCommonAction is an action that will be called anyway after ad is closed
	 * @param finishedSuccessAction is an action that will be called ONLY after finish video 
	 */
	public void ShowRewardedVideo(Action closedCommonAction, Action finishedCommonAction, Action finishedSuccessAction, Action<IronSourceError> errorAction, string placement)
	{
		if (m_isForceTestEnabled) 
		{
			// In force test mode the reward is granted and the finish callback runs, but the
			// closed callback never does.
			if (finishedSuccessAction != null) 
			{
				finishedSuccessAction ();
			}

			if (finishedCommonAction != null) 
			{
				finishedCommonAction ();
			}

			return;
		}

		if (IsRewardedVideoAvailable ()) 
		{
			// All five callbacks are replaced on each show, so a second call before the first ad
			// closes overwrites the first caller's actions.
			m_rewardVideoIronSourceCallbacks.CommonClosedAction = closedCommonAction; 
			m_rewardVideoIronSourceCallbacks.CommonFinishedAction = finishedCommonAction;
			m_rewardVideoIronSourceCallbacks.FinishedSuccessAction = finishedSuccessAction;
			m_rewardVideoIronSourceCallbacks.ErrorAction = errorAction;
			m_rewardVideoIronSourceCallbacks.CurrentPlacement = placement;
			IronSource.Agent.showRewardedVideo();
		} 
		else 
		{
			// When no video is ready, only the error callback runs; no in-house offer is tried for
			// rewarded video.
			if (errorAction != null) 
			{
				errorAction (new IronSourceError (2, "Ad is not ready"));
			}
		}
	}
}
