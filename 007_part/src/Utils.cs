using System;
using UnityEngine;

public static class Utils
{
	private static bool s_instanceChecked;

	/// <summary>Unix time in milliseconds.</summary>
	public static long CurrentTimeMilliseconds()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>Unix time in milliseconds at which the app started.</summary>
	public static long StartupTimeMilliseconds()
	{
		return CurrentTimeMilliseconds() - (long)(Time.realtimeSinceStartup * 1000f);
	}

	/// <summary>True on the first call of this run of the app, false after.</summary>
	public static bool IsNewInstance()
	{
		bool isNew = !s_instanceChecked;
		s_instanceChecked = true;
		return isNew;
	}
}
