// UniRx UI extensions (OnClickAsObservable): working replacement; a button's clicks as a stream.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
	public static class UnityUIComponentExtensions
	{
		public static IObservable<Unit> OnClickAsObservable(this Button button) =>
			System.Reactive.Linq.Observable.Create<Unit>(observer =>
			{
				UnityAction click = () => observer.OnNext(Unit.Default);
				button.onClick.AddListener(click);
				return () => button.onClick.RemoveListener(click);
			});
	}
}
