// UniRx's Observable.FromCoroutine: working replacement; the coroutine runs on the dispatcher's object, then the observable emits once and completes.
using System;
using System.Collections;
using RxObservable = System.Reactive.Linq.Observable;

namespace UniRx
{
	public static partial class Observable
	{
		public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine) => RxObservable.Create<Unit>(observer =>
		{
			var routine = MainThreadDispatcher.Instance.StartCoroutine(Run(coroutine(), observer));
			return System.Reactive.Disposables.Disposable.Create(() =>
			{
				if (MainThreadDispatcher.Instance != null)
					MainThreadDispatcher.Instance.StopCoroutine(routine);
			});
		});

		private static IEnumerator Run(IEnumerator coroutine, IObserver<Unit> observer)
		{
			yield return coroutine;
			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}
	}
}
