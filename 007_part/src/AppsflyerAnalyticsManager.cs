using UnityEngine;
using System.Collections.Generic;

public class AppsflyerAnalyticsManager : AnalyticsManager
{
    protected override AnalyticsType AnalyticsType
    {
		get 
		{
			return AnalyticsType.Appsflyer; 
		}
    }

    protected override void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
    {   
		// The dictionary is passed unconverted, unlike the Firebase and AppMetrica managers.
		AppsFlyer.trackRichEvent (customEvent, customEventParams);
    }
}
