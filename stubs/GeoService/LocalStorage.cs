// Raldetra.LocalStorage's web requests (here: the ip-api geo service): a plain stand-in with no network; every request fails.
using System;

namespace Raldetra
{
	public static class LocalStorage
	{
		public static void GetRoutine(string url, Action<string> onSuccess, Action<Exception> onError) =>
			onError?.Invoke(new InvalidOperationException("No network: " + url));
	}
}
