using System.Linq;
using Firebase.Analytics;
using Firebase.Dynamic;
using UnityEngine;

/// <summary>
/// The sharing's analytics: its events and user properties go to Firebase; a non-fatal error is logged.
/// </summary>
public static class AnalyticsController
{
	public static void LogEvent(DynamicFirebaseEventBuilder builder)
	{
		FirebaseAnalytics.LogEvent(builder.Name, builder.Select(p => new Parameter(p.Key, p.Value?.ToString())).ToArray());
	}

	public static void ReportNonFatalError(string message, string tag)
	{
		Debug.LogWarning($"Non-fatal error ({tag}): {message}");
	}

	public static void SetUserProperty(string name, bool value)
	{
		FirebaseAnalytics.SetUserProperty(name, value.ToString());
	}
}
