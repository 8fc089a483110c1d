using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for one analytics backend; each subclass registers itself with RaldetraAdsAnalytics on
/// Start and forwards only events addressed to its own AnalyticsType.
/// </summary>
public abstract class AnalyticsManager : MonoBehaviour
{
	// Abstract

	protected abstract AnalyticsType AnalyticsType { get; }
	protected abstract void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null);

	// Unity Methods

    protected virtual void Awake()
    {
    }

	protected virtual void Start()
	{
		// Registration happens in Start, not Awake, so RaldetraAdsAnalytics.Instance has been set
		// by its own Awake first.
		RegisterAnalyticsManager ();
	}

	// Public

    public void CustomEvent(string customEvent, AnalyticsType analyticsType, Dictionary<string, object> customEventParams = null)
    {
        // Every registered manager receives every broadcast, so this filter is what keeps an event
        // from reaching the wrong service. The type is a set of flags: UA and All name several services.
        if ((analyticsType & AnalyticsType) == 0)
        {
            return;
        }

		LogEvent (new AnalyticsEvent (AE.CUSTOM_EVENT, new Dictionary<string, object> {
            { AEP.EVENT_NAME, customEvent },
            { AEP.CUSTOM_PARAMS, customEventParams }
        }));

        SendEvent(customEvent, customEventParams);
    }

    public void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType)
    {
        if ((analyticsType & AnalyticsType) == 0)
        {
            return;
        }

		LogEvent (analyticsEvent);

        SendEvent(analyticsEvent.Name, analyticsEvent.Parameters);
    }

    /// <summary>
    /// The whole call, including building its argument string, is dropped unless ADS_SHOW_LOGS is
    /// defined.
    /// </summary>
    [System.Diagnostics.Conditional("ADS_SHOW_LOGS")]
	private void LogEvent(AnalyticsEvent analyticsEvent)
	{
		string eventParams = "null";
		if (analyticsEvent.Parameters != null) 
		{
			eventParams = "{";
			foreach (var keyValue in analyticsEvent.Parameters)
			{
				eventParams += "'" + keyValue.Key + "' : '" + keyValue.Value + "'";
			}
			eventParams += "}";
		}
		Debug.Log ("[" + analyticsEvent.GetType().Name +  "] - Event: " +  analyticsEvent.Name + ", Parameters: " + eventParams );
	}

    /// <summary>
    /// Sends the event through RaldetraAdsAnalytics to its default service, with or without the static parameters.
    /// </summary>
    public static void EmitEvent(AnalyticsEvent analyticsEvent, bool useStaticParams)
    {
        RaldetraAdsAnalytics.Instance.CustomEvent(analyticsEvent, useStaticParams: useStaticParams);
    }

    private void RegisterAnalyticsManager()
    {
        RaldetraAdsAnalytics.Instance.RegisterAnalyticsManager(this);
    }
}
