using UnityEngine;
using System.Collections.Generic;
using System;

public partial class RaldetraAdsAnalytics : MonoBehaviour
{
	// -- Public Static (Singleton) accessor --

	public static RaldetraAdsAnalytics Instance { get; private set; }

	// -- Properties --
	public int SessionStartNewDurationSeconds { get { return m_SessionStartNewDurationSeconds; } }
	public int LevelNumber { get; set; }
	public int Location { get; set; }
	public bool IsBonusLevel { get; set; }
	public double Coins { get; set; }
	public int SessionId { get { return sessionId; } }
	public long NowTimestampMilliseconds { get { return Utils.CurrentTimeMilliseconds(); } }
	public long SessionPauseTimestampMilliseconds { get; private set; }

	// -- Mono behaviour functions --
	void Awake()
	{
		// The first instance wins; later ones still run the session code below and are kept across
		// scenes.
		if (RaldetraAdsAnalytics.Instance == null) 
		{
			RaldetraAdsAnalytics.Instance = this;
		}

		// Candidate id is milliseconds since startup, e.g. 90 000 after a minute and a half; the
		// int cast later truncates larger values.
		var sessionIdCandidate = Utils.CurrentTimeMilliseconds() - Utils.StartupTimeMilliseconds();

		// A zero id means no session yet: the first launch.
		if (sessionId == 0 ||
		   (Utils.IsNewInstance() && sessionId < sessionIdCandidate)) 
		{
			sessionId = (int)sessionIdCandidate;
		}

		DontDestroyOnLoad(this);
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause) 
		{
			Debug.Log ("pause");
			SessionPauseTimestampMilliseconds = NowTimestampMilliseconds;
			SendSessionEndEvent (new Dictionary<string, object> ());
		} 
		else 
		{
			Debug.Log ("resume");
			// Pause length in milliseconds, truncated to int, then seconds; with the default 1800,
			// a pause over 30 minutes starts a new session id.
			long delta = (int)(NowTimestampMilliseconds - SessionPauseTimestampMilliseconds);

			int pauseSeconds = (int)delta / 1000;

			if (pauseSeconds > m_SessionStartNewDurationSeconds) 
			{
				// Awake does not run again on this kept instance, so the fresh id is picked here as it picks one.
				sessionId = (int)(Utils.CurrentTimeMilliseconds() - Utils.StartupTimeMilliseconds());
			}
		}
	}

	private void OnApplicationQuit()
	{
		SendSessionEndEvent (new Dictionary<string, object> ());
	}

	public bool SendSessionEndEvent(Dictionary<string, object> parameters)
	{
		if (parameters == null) 
		{
			return false;
		}

		Debug.Log ("SendSessionEndEvent");

		// Add throws if the caller already put any of these keys in the dictionary.
		parameters.Add(AEP.SESSION_ID, sessionId);
		parameters.Add(AEP.LEVEL_NUMBER, LevelNumber);
		parameters.Add(AEP.LOCATION, Location);
		parameters.Add(AEP.TIMESTAMP, NowTimestampMilliseconds);

		// SetDefaultParameters then overwrites these same keys by indexer, and the event goes to
		// AppMetrica by default.
		CustomEvent (AE.CUSTOM_SESSION_END, parameters);

		return true;
	}

	// -- Public methods --

	public void RegisterAnalyticsManager(AnalyticsManager manager)
	{
		if (m_managers == null) 
		{
			m_managers = new List<AnalyticsManager> ();
		}
			
		m_managers.Add (manager);
	}

	public void UnregisterAnalyticsManager(AnalyticsManager manager)
	{
		if (m_managers == null) 
		{
			m_managers = new List<AnalyticsManager> ();
		}

		m_managers.Remove (manager);
	}

	public void CustomEvent(string customEvent, Dictionary<string, object> customEventParams = null, AnalyticsType analyticsType = AnalyticsType.AppMetrica)
	{
		customEventParams = SetDefaultParameters (customEventParams);
		foreach (var manager in m_managers) 
		{
			// Every manager gets the call; each drops it unless the type matches its own.
			manager.CustomEvent (customEvent, analyticsType, customEventParams);
		}
	}

	public void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType = AnalyticsType.AppMetrica, bool useStaticParams = true)
	{
		// With useStaticParams false the event is sent with exactly the parameters it already
		// carries.
		if (useStaticParams) 
		{
			analyticsEvent.Parameters = SetDefaultParameters (analyticsEvent.Parameters);
		}

		foreach (var manager in m_managers) 
		{
			manager.CustomEvent (analyticsEvent, analyticsType);
		}
	}

	// -- Private methods --

	/// <summary>
	/// Adds the second dictionary's entries to the first; on a shared key the second's value wins.
	/// </summary>
	private static Dictionary<string, object> UnionDictionaries (Dictionary<string, object> first, Dictionary<string, object> second)
	{
		if (second != null) 
		{
			foreach (var keyValue in second) 
			{
				first[keyValue.Key] = keyValue.Value;
			}
		}
		return first;
	}

	private Dictionary<string, object> SetDefaultParameters (Dictionary<string, object> customEventParams = null)
	{
		if (customEventParams == null) 
		{
			customEventParams = new Dictionary<string, object> ();
		}

		// Indexer assignment, so caller values under these keys are replaced rather than raising
		// duplicates.
		customEventParams[AEP.TIMESTAMP] = NowTimestampMilliseconds;
		customEventParams[AEP.SESSION_ID] = sessionId;
		customEventParams[AEP.COINS] = Coins;
		customEventParams[AEP.LEVEL_NUMBER] = LevelNumber;
		customEventParams[AEP.LOCATION] = Location;
		customEventParams[AEP.IS_BONUS] = IsBonusLevel;

		if (GetStaticParamsFunc != null) {
			// Shared parameters from the game are merged in last, after the defaults.
			customEventParams = UnionDictionaries (customEventParams, GetStaticParamsFunc ());
		}

		return customEventParams;
	}

	//PRivate fields
	[SerializeField] protected int m_SessionStartNewDurationSeconds = 1800;
	private int sessionId;
	//The common params which should be in each user event
	public Func<Dictionary<string, object>> GetStaticParamsFunc;
	private List<AnalyticsManager> m_managers = new List<AnalyticsManager> ();		
}
