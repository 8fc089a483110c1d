// UniRx's Disposable: working replacement (a handle that runs its action once when disposed).
using System;

namespace UniRx
{
	public static class Disposable
	{
		public static IDisposable Create(Action disposeAction) => System.Reactive.Disposables.Disposable.Create(disposeAction);
	}
}
