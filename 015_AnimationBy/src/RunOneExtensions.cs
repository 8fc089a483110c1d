using System;
using System.Collections.Generic;

/// <summary>
/// Runs an action on a value unless a run under the same key is under way.
/// </summary>
public static class RunOneExtensions
{
	private static readonly HashSet<string> s_running = new HashSet<string>();

	public static void RunOne(this string value, string key, Action<string> action)
	{
		if (!s_running.Add(key))
			return;
		try
		{
			action(value);
		}
		finally
		{
			s_running.Remove(key);
		}
	}
}
