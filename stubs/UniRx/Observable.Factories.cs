// UniRx's Observable factories (Timer) and operators (Where, Select, First, ObserveEveryValueChanged, ToReadOnlyReactiveProperty): working replacement; timers run on the engine's scaled time, operators are handed on to System.Reactive.
using System;
using UnityEngine;
using RxObservable = System.Reactive.Linq.Observable;

namespace UniRx
{
	public static partial class Observable
	{
		/// <summary>Emits 0 once after the given time of the engine's clock, then completes.</summary>
		public static IObservable<long> Timer(TimeSpan dueTime) => RxObservable.Create<long>(observer =>
		{
			float due = Time.time + (float)dueTime.TotalSeconds;
			IDisposable handle = null;
			handle = MainThreadDispatcher.EveryUpdate(() =>
			{
				if (Time.time < due)
					return;
				handle.Dispose();
				observer.OnNext(0L);
				observer.OnCompleted();
			});
			return handle;
		});

		/// <summary>Emits the selected value now and each frame it changes.</summary>
		public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector)
			where TSource : class => RxObservable.Create<TProperty>(observer =>
		{
			TProperty last = propertySelector(source);
			observer.OnNext(last);
			return MainThreadDispatcher.EveryUpdate(() =>
			{
				TProperty current = propertySelector(source);
				if (System.Collections.Generic.EqualityComparer<TProperty>.Default.Equals(current, last))
					return;
				last = current;
				observer.OnNext(current);
			});
		});

		public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => RxObservable.Where(source, predicate);

		public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector) => RxObservable.Select(source, selector);

		public static IObservable<T> First<T>(this IObservable<T> source) => RxObservable.Take(source, 1);

		public static IReadOnlyReactiveProperty<T> ToReadOnlyReactiveProperty<T>(this IObservable<T> source)
		{
			var property = new ReactiveProperty<T>();
			source.Subscribe(value => property.Value = value);
			return property;
		}
	}
}
