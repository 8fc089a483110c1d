// AppMetrica analytics SDK: plain stand-in; reported events are kept in memory and logged.
using System.Collections.Generic;
using UnityEngine;

public class AppMetrica
{
	public static AppMetrica Instance { get; } = new AppMetrica();

	public readonly List<string> ReportedEvents = new List<string>();

	public void ReportEvent(string message)
	{
		ReportedEvents.Add(message);
		Debug.Log($"AppMetrica event: {message}");
	}
}
