// AppMetrica analytics SDK: plain stand-in; each reported event is kept in memory and written to the log.
using System.Collections.Generic;
using UnityEngine;

public static class AppMetrica
{
	/// <summary>The events reported since the player started, with their parameters as JSON.</summary>
	public static readonly List<(string message, string json)> Reported = new List<(string, string)>();

	static AppMetrica()
	{
		EngineHost.Resetting += Reported.Clear;
	}

	public static void ReportEvent(string message, string json)
	{
		Reported.Add((message, json));
		Debug.Log("[AppMetrica] " + message + " " + json);
	}
}
