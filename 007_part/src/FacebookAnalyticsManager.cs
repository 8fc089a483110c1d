/*
 * Forwards events addressed to Facebook as app events and keeps the Facebook SDK activated, both
 * at Awake and on each resume from pause.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookAnalyticsManager : AnalyticsManager
{
    protected override AnalyticsType AnalyticsType
    {
		get 
		{ 
			return AnalyticsType.Facebook; 
		}
    }

	protected override void Awake()
	{
		base.Awake ();
		// ActivateApp runs inside the Init callback, so it happens only after initialization
		// completes.
		FB.Init(() => {FB.ActivateApp();});
	}

	/// <summary>
	/// Going into pause does nothing here; only a resume activates the app again.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		// Check that FB.Init() has been called before calling ActivateApp
		if (pauseStatus == false) 
		{
			if (FB.IsInitialized) 
			{
				FB.ActivateApp();
			} 
			else 
			{
				//Handle FB.Init
				FB.Init(() => { FB.ActivateApp(); });
			}
		}
	}

    protected override void SendEvent(string eventName, Dictionary<string, object> parameters = null)
    {    
		FB.LogAppEvent(eventName, parameters: parameters);
    }
}
