/*
 * Calls an action, with or without one argument, only if it is not null.
 */
using System;

namespace Extensions
{
	public static class ActionExtention
	{
		public static void SafeInvoke (this Action action)
		{
			if(action != null)
				action ();
		}

		public static void SafeInvoke<T> (this Action<T> action, T arg)
		{
			if(action != null)
				action (arg);
		}
	}
}
