/*
 * Forwards events addressed to AppsFlyer as rich events, turning every parameter value into text
 * first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class AppsflyerAnalyticsManager : AnalyticsManager
{
    protected override AnalyticsType AnalyticsType
    {
		get 
		{
			return AnalyticsType.Appsflyer; 
		}
    }

    /// <summary>
    /// A null parameter dictionary stays null through the ?. operator; values use the invariant
    /// culture, so 1.5 is sent as "1.5" under any device locale.
    /// </summary>
    protected override void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
    {   
		// AppsFlyer takes text values, so each value is written as text.
		AppsFlyer.trackRichEvent (customEvent, customEventParams?.ToDictionary (p => p.Key, p => Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
    }
}
