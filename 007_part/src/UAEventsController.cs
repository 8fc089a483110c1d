/*
 * Counts sessions, finished levels, watched and clicked ads, and play time, and reports milestones
 * as UA custom events through RaldetraAdsAnalytics. Awake sets the static instance and loads the
 * saved AnalyticsData, or starts fresh with the current time as the first launch. Start waits for
 * FirebaseManager to be ready, counts the session, then adds up unpaused play time until the
 * long-session check runs. IronSource ad callbacks, subscribed in OnEnable and removed in
 * OnDisable, feed the ad counters, and LevelCompleted feeds the level milestones. Each change is
 * saved at once under one storage key.
 */
using System;
using System.Collections;
using Il2CppDummyDll;
using Storage;
using UnityEngine;

[Token(Token = "0x2000011")]
public class UAEventsController : MonoBehaviour, IPersistence
{
	[Token(Token = "0x400003B")]
	[FieldOffset(Offset = "0x0")]
	private static UAEventsController m_instance;

	[Token(Token = "0x400003C")]
	[FieldOffset(Offset = "0xC")]
	private Storage.Storage m_storage;

	/// <summary>
	/// Sessions are reported only while fewer than this many calendar days have passed since first
	/// launch; with 3 that is days 0, 1 and 2.
	/// </summary>
	[Token(Token = "0x400003D")]
	[FieldOffset(Offset = "0x10")]
	private int m_logSessionsDays = 3;

	/// <summary>
	/// These three lists must stay ascending: LogThreshold keeps only the last value sent, so a
	/// smaller entry placed after a larger one would never fire.
	/// </summary>
	[Token(Token = "0x400003E")]
	[FieldOffset(Offset = "0x14")]
	private int[] m_sessionsForLog = { 2, 3, 5, 10 };

	[Token(Token = "0x400003F")]
	[FieldOffset(Offset = "0x18")]
	private int[] m_setsForLog = { 5, 10, 20, 50 };

	[Token(Token = "0x4000040")]
	[FieldOffset(Offset = "0x1C")]
	private int[] m_watchAdsForLog = { 1, 5, 10, 20 };

	/// <summary>
	/// Seconds of unpaused play in this run; it is not saved, so each run starts from zero.
	/// </summary>
	[Token(Token = "0x4000041")]
	[FieldOffset(Offset = "0x20")]
	private float m_currentLogSessionTime;

	[Token(Token = "0x4000042")]
	[FieldOffset(Offset = "0x24")]
	private bool m_loggedLongSession;

	/// <summary>
	/// Set by both the focus and the pause callbacks, so whichever arrives last decides.
	/// </summary>
	[Token(Token = "0x4000043")]
	[FieldOffset(Offset = "0x25")]
	private bool m_pause;

	[Token(Token = "0x4000044")]
	private const string SavePath = "AnalyticsData";

	/// <summary>
	/// Play time after which a session counts as long.
	/// </summary>
	private const float LongSessionSeconds = 600f;

	/// <summary>
	/// The setter casts, so a non-null value of another type throws InvalidCastException.
	/// </summary>
	[Token(Token = "0x17000018")]
	public object Persistence
	{
		[Token(Token = "0x6000080")]
		[Address(RVA = "0x141E1B8", Offset = "0x141E1B8", VA = "0x141E1B8", Slot = "4")]
		get
		{
			return Data;
		}
		[Token(Token = "0x6000081")]
		[Address(RVA = "0x141E1C0", Offset = "0x141E1C0", VA = "0x141E1C0", Slot = "5")]
		set
		{
			Data = (AnalyticsData)value;
		}
	}

	[Token(Token = "0x17000019")]
	public static UAEventsController Instance
	{
		[Token(Token = "0x6000082")]
		[Address(RVA = "0x141E26C", Offset = "0x141E26C", VA = "0x141E26C")]
		get
		{
			return m_instance;
		}
		[Token(Token = "0x6000083")]
		[Address(RVA = "0x141E2C4", Offset = "0x141E2C4", VA = "0x141E2C4")]
		set
		{
			m_instance = value;
		}
	}

	[Token(Token = "0x1700001A")]
	private AnalyticsData Data
	{
		[Token(Token = "0x6000084")]
		[Address(RVA = "0x141E328", Offset = "0x141E328", VA = "0x141E328")]
		[Attribute(Name = "CompilerGeneratedAttribute", RVA = "0x506DD0", Offset = "0x506DD0")]
		get;
		[Token(Token = "0x6000085")]
		[Address(RVA = "0x141E330", Offset = "0x141E330", VA = "0x141E330")]
		[Attribute(Name = "CompilerGeneratedAttribute", RVA = "0x506DE0", Offset = "0x506DE0")]
		set;
	}

	[Token(Token = "0x6000086")]
	[Address(RVA = "0x141E338", Offset = "0x141E338", VA = "0x141E338")]
	private void OnEnable()
	{
		IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
		IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
		IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
	}

	[Token(Token = "0x6000087")]
	[Address(RVA = "0x141E4B8", Offset = "0x141E4B8", VA = "0x141E4B8")]
	private void Awake()
	{
		// The storage must exist before OnFirebaseManagerInited and OnDisable, which save through
		// it.
		Instance = this;
		m_storage = new Storage.Storage();
		if (m_storage.HasKey(SavePath))
		{
			Persistence = m_storage.Load<AnalyticsData>(SavePath);
		}
		else
		{
			// No saved data means a first launch: today becomes day 0 for every day-based event.
			Data = new AnalyticsData { m_firstLaunch = DateTime.Now };
		}
	}

	[Token(Token = "0x6000088")]
	[Address(RVA = "0x141E60C", Offset = "0x141E60C", VA = "0x141E60C")]
	[Attribute(Name = "IteratorStateMachineAttribute", RVA = "0x506DF0", Offset = "0x506DF0")]
	private IEnumerator Start()
	{
		// Nothing is counted until Firebase is ready, so a run that ends earlier records no
		// session.
		yield return new WaitUntil(() => FirebaseManager.Instance != null && FirebaseManager.Instance.IsReady);
		OnFirebaseManagerInited();
		// Play time counts while the app is in front, until the long-session event has gone.
		while (!m_loggedLongSession)
		{
			yield return null;
			if (!m_pause)
			{
				m_currentLogSessionTime += Time.unscaledDeltaTime;
			}
			// Example: at 60 frames a second, about 36,000 unpaused frames reach 600 s;
			// LongSessionEvent then sets m_loggedLongSession and the loop ends.
			if (m_currentLogSessionTime >= LongSessionSeconds)
			{
				LongSessionEvent();
			}
		}
	}

	[Token(Token = "0x6000089")]
	[Address(RVA = "0x141E6B8", Offset = "0x141E6B8", VA = "0x141E6B8")]
	private void OnFirebaseManagerInited()
	{
		// The count is raised before the thresholds are checked, so the second run within three
		// days sends session_2.
		Data.m_sessionsCount++;
		SessionStartEvent();
		DayOneSessionEvent();
		Save();
	}

	[Token(Token = "0x600008A")]
	[Address(RVA = "0x141EC9C", Offset = "0x141EC9C", VA = "0x141EC9C")]
	private void Update()
	{
	}

	[Token(Token = "0x600008B")]
	[Address(RVA = "0x141ECA0", Offset = "0x141ECA0", VA = "0x141ECA0")]
	private void OnApplicationFocus(bool hasFocus)
	{
		m_pause = !hasFocus;
	}

	[Token(Token = "0x600008C")]
	[Address(RVA = "0x141ECAC", Offset = "0x141ECAC", VA = "0x141ECAC")]
	private void OnApplicationPause(bool pauseStatus)
	{
		m_pause = pauseStatus;
	}

	[Token(Token = "0x600008D")]
	[Address(RVA = "0x141ECB4", Offset = "0x141ECB4", VA = "0x141ECB4")]
	private void OnDisable()
	{
		IronSourceEvents.onBannerAdClickedEvent -= BannerAdClickedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
		IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
		IronSourceEvents.onRewardedVideoAdClickedEvent -= RewardedVideoAdClickedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		// Saving here keeps the counters when the object is disabled or the app quits.
		Save();
	}

	[Token(Token = "0x600008E")]
	[Address(RVA = "0x141EE34", Offset = "0x141EE34", VA = "0x141EE34")]
	private void OnDestroy()
	{
	}

	[Token(Token = "0x600008F")]
	[Address(RVA = "0x141EE38", Offset = "0x141EE38", VA = "0x141EE38")]
	private void BannerAdClickedEvent()
	{
		AdsClickedEvent();
	}

	[Token(Token = "0x6000090")]
	[Address(RVA = "0x141EE3C", Offset = "0x141EE3C", VA = "0x141EE3C")]
	private void InterstitialAdClosedEvent()
	{
		// A closed interstitial counts as a watched ad, the same as a rewarded video that paid
		// out.
		WatchAdsEvent();
	}

	[Token(Token = "0x6000091")]
	[Address(RVA = "0x141F124", Offset = "0x141F124", VA = "0x141F124")]
	private void InterstitialAdClickedEvent()
	{
		AdsClickedEvent();
	}

	[Token(Token = "0x6000092")]
	[Address(RVA = "0x141F128", Offset = "0x141F128", VA = "0x141F128")]
	private void RewardedVideoAdClickedEvent(IronSourcePlacement obj)
	{
		AdsClickedEvent();
	}

	[Token(Token = "0x6000093")]
	[Address(RVA = "0x141F12C", Offset = "0x141F12C", VA = "0x141F12C")]
	private void RewardedVideoAdRewardedEvent(IronSourcePlacement obj)
	{
		WatchAdsEvent();
	}

	[Token(Token = "0x6000094")]
	[Address(RVA = "0x141F130", Offset = "0x141F130", VA = "0x141F130")]
	public void LevelCompleted(int level)
	{
		SetEndEvent(level);
	}

	[Token(Token = "0x6000095")]
	[Address(RVA = "0x141E844", Offset = "0x141E844", VA = "0x141E844")]
	private void SessionStartEvent()
	{
		if (DaysSinceFirstLaunch() < m_logSessionsDays)
		{
			Data.m_loggedSession = LogThreshold("session_", Data.m_sessionsCount, Data.m_loggedSession, m_sessionsForLog);
		}
	}

	[Token(Token = "0x6000096")]
	[Address(RVA = "0x141EA70", Offset = "0x141EA70", VA = "0x141EA70")]
	private void DayOneSessionEvent()
	{
		// Day 1 is the calendar day after first launch, not 24 hours later; the flag limits it to
		// one send ever.
		if (!Data.m_dayOneEventSended && DaysSinceFirstLaunch() == 1)
		{
			Data.m_dayOneEventSended = true;
			SendEvent("day_one_session");
		}
	}

	[Token(Token = "0x6000097")]
	[Address(RVA = "0x141F20C", Offset = "0x141F20C", VA = "0x141F20C")]
	private void SetEndEvent(int level)
	{
		// The level number itself is the count: completing level 12 with nothing logged sends
		// set_end_5 and set_end_10 and stores 10.
		Data.m_loggedSet = LogThreshold("set_end_", level, Data.m_loggedSet, m_setsForLog);
		Save();
	}

	[Token(Token = "0x6000098")]
	[Address(RVA = "0x141F438", Offset = "0x141F438", VA = "0x141F438")]
	private void OneSessionEachThreeDaysEvent()
	{
	}

	[Token(Token = "0x6000099")]
	[Address(RVA = "0x141EE40", Offset = "0x141EE40", VA = "0x141EE40")]
	private void WatchAdsEvent()
	{
		Data.m_watchedAdsCount++;
		// Example: the fifth watched ad with 1 logged sends watch_ads_5 and stores 5.
		Data.m_loggedWatchedAds = LogThreshold("watch_ads_", Data.m_watchedAdsCount, Data.m_loggedWatchedAds, m_watchAdsForLog);
		Save();
	}

	[Token(Token = "0x600009A")]
	[Address(RVA = "0x141FA38", Offset = "0x141FA38", VA = "0x141FA38")]
	private void AdsClickedEvent()
	{
		// Clicks are only counted and saved; no event is sent for them.
		Data.m_adsClickedCount++;
		Save();
	}

	/// <summary>
	/// Once a run: the first long session ever, and the first of each of days one to three after the first launch.
	/// </summary>
	private void LongSessionEvent()
	{
		m_loggedLongSession = true;
		if (!Data.m_longSessionSended)
		{
			Data.m_longSessionSended = true;
			SendEvent("long_session");
		}
		// On day 0 or after day 3, only long_session can be sent, and only if it is still unsent.
		int day = DaysSinceFirstLaunch();
		if (day == 1 && !Data.m_dayOneLongSessionSended)
		{
			Data.m_dayOneLongSessionSended = true;
			SendEvent("day_one_long_session");
		}
		else if (day == 2 && !Data.m_dayTwoLongSessionSended)
		{
			Data.m_dayTwoLongSessionSended = true;
			SendEvent("day_two_long_session");
		}
		else if (day == 3 && !Data.m_dayThreeLongSessionSended)
		{
			Data.m_dayThreeLongSessionSended = true;
			SendEvent("day_three_long_session");
		}
		Save();
	}

	/// <summary>
	/// Sends the event of each threshold that the count has reached and that is above the last one sent;
	/// gives the last threshold sent.
	/// </summary>
	private int LogThreshold(string eventPrefix, int count, int logged, int[] thresholds)
	{
		foreach (int threshold in thresholds)
		{
			// Example: count 7 and logged 2 with {2, 3, 5, 10}: 2 is skipped, 3 and 5 are sent,
			// and 5 is returned.
			if (count >= threshold && logged < threshold)
			{
				SendEvent(eventPrefix + threshold);
				logged = threshold;
			}
		}
		return logged;
	}

	private int DaysSinceFirstLaunch()
	{
		// Counts local calendar-date changes: a first launch at 23:50 and now at 00:10 the next
		// day give 1.
		return (DateTime.Now.Date - Data.m_firstLaunch.Date).Days;
	}

	private void SendEvent(string eventName)
	{
		// Every event goes with null parameters to the UA targets, which AnalyticsType defines as
		// Firebase and Appsflyer.
		RaldetraAdsAnalytics.Instance.CustomEvent(eventName, null, AnalyticsType.UA);
	}

	private void Save()
	{
		// Writes the whole AnalyticsData each time, replacing what was stored under SavePath.
		m_storage.Save(SavePath, Persistence);
	}
}
