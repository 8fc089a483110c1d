// Facebook SDK (FB): plain stand-in; Init completes at once, and each app event is kept in memory and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FB
{
	public static bool IsInitialized { get; private set; }

	/// <summary>The app events logged since the player started.</summary>
	public static readonly List<(string name, Dictionary<string, object> parameters)> Logged = new List<(string, Dictionary<string, object>)>();

	static FB()
	{
		EngineHost.Resetting += () =>
		{
			IsInitialized = false;
			Logged.Clear();
		};
	}

	public static void Init(Action onInitComplete = null)
	{
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void ActivateApp() { }

	public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
	{
		Logged.Add((logEvent, parameters));
		Debug.Log("[FB] " + logEvent);
	}
}
