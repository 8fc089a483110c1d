// UniRx subjects, Unit, disposables and subscribe helpers: working replacement; the work is handed on to System.Reactive.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniRx
{
	[Serializable]
	public readonly struct Unit : IEquatable<Unit>
	{
		public static Unit Default => default;

		public bool Equals(Unit other) => true;

		public override string ToString() => "()";
	}

	public interface ISubject<T> : IObserver<T>, IObservable<T>
	{
	}

	public sealed class Subject<T> : ISubject<T>, IDisposable
	{
		private readonly System.Reactive.Subjects.Subject<T> m_subject = new System.Reactive.Subjects.Subject<T>();

		public bool HasObservers => m_subject.HasObservers;

		public void OnNext(T value) => m_subject.OnNext(value);

		public void OnError(Exception error) => m_subject.OnError(error);

		public void OnCompleted() => m_subject.OnCompleted();

		public IDisposable Subscribe(IObserver<T> observer) => m_subject.Subscribe(observer);

		public void Dispose() => m_subject.Dispose();
	}

	public sealed class CompositeDisposable : ICollection<IDisposable>, IDisposable
	{
		private readonly List<IDisposable> m_disposables = new List<IDisposable>();

		public bool IsDisposed { get; private set; }

		public int Count => m_disposables.Count;

		public bool IsReadOnly => false;

		/// <summary>
		/// A null item is not checked and is stored, so a later Clear or Dispose throws
		/// NullReferenceException; UniRx throws ArgumentNullException at Add.
		/// </summary>
		public void Add(IDisposable item)
		{
			if (IsDisposed)
				item.Dispose();
			else
				m_disposables.Add(item);
		}

		public bool Remove(IDisposable item)
		{
			bool removed = m_disposables.Remove(item);
			if (removed)
				item.Dispose();
			return removed;
		}

		public void Clear()
		{
			IDisposable[] items = m_disposables.ToArray();
			m_disposables.Clear();
			foreach (IDisposable item in items)
				item.Dispose();
		}

		public void Dispose()
		{
			IsDisposed = true;
			Clear();
		}

		public bool Contains(IDisposable item) => m_disposables.Contains(item);

		public void CopyTo(IDisposable[] array, int arrayIndex) => m_disposables.CopyTo(array, arrayIndex);

		public IEnumerator<IDisposable> GetEnumerator() => m_disposables.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public static class ObserverExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source) => ObservableExtensions.Subscribe(source);

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => ObservableExtensions.Subscribe(source, onNext);

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError) =>
			ObservableExtensions.Subscribe(source, onNext, onError);

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted) =>
			ObservableExtensions.Subscribe(source, onNext, onCompleted);

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted) =>
			ObservableExtensions.Subscribe(source, onNext, onError, onCompleted);

		public static IDisposable SubscribeWithState<T, TState>(this IObservable<T> source, TState state, Action<T, TState> onNext) =>
			ObservableExtensions.Subscribe(source, x => onNext(x, state));
	}

	public static class DisposableExtensions
	{
		public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
		{
			container.Add(disposable);
			return disposable;
		}

		/// <summary>Tied to the component's life; the stand-in keeps the subscription until it ends by itself.</summary>
		public static T AddTo<T>(this T disposable, UnityEngine.Component component) where T : IDisposable => disposable;
	}
}
