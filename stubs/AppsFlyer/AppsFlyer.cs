// AppsFlyer SDK: plain stand-in; keeps the keys it was started with, and each tracked launch and event in memory, and logs them.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
	public static string DevKey { get; private set; }
	public static string AppId { get; private set; }
	public static int Launches { get; private set; }

	/// <summary>The rich events tracked since the player started.</summary>
	public static readonly List<(string name, Dictionary<string, string> values)> Tracked = new List<(string, Dictionary<string, string>)>();

	static AppsFlyer()
	{
		EngineHost.Resetting += () =>
		{
			DevKey = AppId = null;
			Launches = 0;
			Tracked.Clear();
		};
	}

	public static void initSDK(string devKey, string appID)
	{
		DevKey = devKey;
		AppId = appID;
		Debug.Log("[AppsFlyer] init " + devKey + " " + appID);
	}

	public static void trackAppLaunch()
	{
		Launches++;
		Debug.Log("[AppsFlyer] app launch");
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		Tracked.Add((eventName, eventValues));
		Debug.Log("[AppsFlyer] " + eventName);
	}
}
