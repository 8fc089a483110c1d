/*
 * Forwards analytics events addressed to AppMetrica to the AppMetrica SDK, after the base class
 * has filtered them by type.
 */
using UnityEngine;
using System.Collections.Generic;


public class AppMetricaAnalyticsManager : AnalyticsManager
{
	protected override AnalyticsType AnalyticsType
    {
        get 
        { 
            return AnalyticsType.AppMetrica; 
        }
    }

    protected override void SendEvent(string eventName, Dictionary<string, object> parameters = null)
    {      
		// The parameter dictionary always goes through AnalyticsUtil.ConvertToAppMetricaParams
		// first, even when it is null.
		AppMetrica.Instance.ReportEvent (eventName, AnalyticsUtil.ConvertToAppMetricaParams (parameters));
    }
}
