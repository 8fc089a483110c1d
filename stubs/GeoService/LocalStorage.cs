// Raldetra.LocalStorage's web requests (here: the ip-api geo service): a plain stand-in with no network; an address answers the reply the host set for it, else fails.
using System;
using System.Collections.Generic;

namespace Raldetra
{
	public static class LocalStorage
	{
		/// <summary>Replies by address, set by the host as the service would answer.</summary>
		public static Dictionary<string, string> Replies { get; } = new Dictionary<string, string>();

		public static void GetRoutine(string url, Action<string> onSuccess, Action<Exception> onError)
		{
			if (Replies.TryGetValue(url, out string reply))
				onSuccess?.Invoke(reply);
			else
				onError?.Invoke(new InvalidOperationException("No network: " + url));
		}
	}
}
