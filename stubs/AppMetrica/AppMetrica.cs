// AppMetrica analytics SDK: plain stand-in; reported events are kept in memory and logged.
using System.Collections.Generic;
using UnityEngine;

public class AppMetrica
{
	public static AppMetrica Instance { get; } = new AppMetrica();

	public readonly List<string> ReportedEvents = new List<string>();

	/// <summary>Not the SDK's API: the events reported with parameters, each with its parameters as JSON.</summary>
	public readonly List<(string message, string json)> ReportedParameters = new List<(string, string)>();

	public void ReportEvent(string message)
	{
		ReportedEvents.Add(message);
		Debug.Log($"AppMetrica event: {message}");
	}

	public void ReportEvent(string message, string json)
	{
		ReportedEvents.Add(message);
		ReportedParameters.Add((message, json));
		Debug.Log($"AppMetrica event: {message} {json}");
	}
}
