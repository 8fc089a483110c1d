// Firebase Analytics (Firebase.Analytics): plain stand-in; each logged event is kept in memory and written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		/// <summary>The events logged since the player started, with their parameters.</summary>
		public static readonly List<(string name, Parameter[] parameters)> Logged = new List<(string, Parameter[])>();

		static FirebaseAnalytics()
		{
			EngineHost.Resetting += Logged.Clear;
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			Logged.Add((name, parameters));
			Debug.Log("[FirebaseAnalytics] " + name + " " + string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value)));
		}
	}

	public class Parameter
	{
		public string Name { get; }
		public object Value { get; }

		public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }

		public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }

		public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
	}
}
