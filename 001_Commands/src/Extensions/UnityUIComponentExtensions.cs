/*
 * Pushes each value an observable emits into a TextMeshPro label: strings are assigned as they
 * are, other types through ToString. Disposing the returned IDisposable ends the binding.
 */
using System;
using TMPro;
using UniRx;

namespace Extensions
{
	public static class UnityUIComponentExtensions
	{
		public static IDisposable SubscribeToText (this IObservable<string> source, TextMeshProUGUI text)
		{
			return source.SubscribeWithState (text, (x, t) => t.text = x);
		}

		public static IDisposable SubscribeToText<T> (this IObservable<T> source, TextMeshProUGUI text)
		{
			return source.SubscribeWithState (text, (x, t) => t.text = x.ToString());
		}
	}
}
