// Firebase Analytics (Firebase.Analytics): plain stand-in; the events are kept in memory and logged to the console.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public sealed class Parameter
	{
		public Parameter(string parameterName, string parameterValue)
		{
			Name = parameterName;
			Value = parameterValue;
		}

		public Parameter(string parameterName, long parameterValue) : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
		{
		}

		public Parameter(string parameterName, double parameterValue) : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
		{
		}

		public string Name { get; }

		public string Value { get; }
	}

	public static class FirebaseAnalytics
	{
		/// <summary>Not the SDK's API: the events logged so far, each with its parameters.</summary>
		public static readonly List<(string name, Parameter[] parameters)> LoggedEvents = new List<(string, Parameter[])>();

		public const string EventJoinGroup = "join_group";

		public static void SetUserProperty(string name, string property)
		{
		}

		public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			LoggedEvents.Add((name, parameters));
			Debug.Log($"Analytics: {name} {string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value))}");
		}
	}
}
