/*
 * Forwards events addressed to Firebase to Firebase Analytics, and offers LogEvent for callers
 * that hold string-valued parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using Firebase.Analytics;

public class FirebaseAnalyticsManager : AnalyticsManager
{
	protected override AnalyticsType AnalyticsType
    {
		get 
		{ 
			return AnalyticsType.Firebase; 
		}
    }

    /// <summary>
    /// Copies the strings into an object dictionary and calls the base CustomEvent directly, so
    /// RaldetraAdsAnalytics adds no default parameters; customEventParams must not be null.
    /// </summary>
    public void LogEvent(string customEvent, Dictionary<string, string> customEventParams)
    {
        var parameters = new Dictionary<string, object>();
        foreach (var parameter in customEventParams)
            parameters.Add(parameter.Key, parameter.Value);
        CustomEvent(customEvent, AnalyticsType.Firebase, parameters);
    }

    protected override void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
    {		
		FirebaseAnalytics.LogEvent (customEvent, AnalyticsUtil.ConvertToFirebaseParams(customEventParams));
    }
}
