// UniRx ReactiveProperty and its typed forms: working replacement (a value that notifies its subscribers on change).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
	public interface IReadOnlyReactiveProperty<T> : IObservable<T>
	{
		T Value { get; }
		bool HasValue { get; }
	}

	public interface IReactiveProperty<T> : IReadOnlyReactiveProperty<T>
	{
		new T Value { get; set; }
	}

	[Serializable]
	public class ReactiveProperty<T> : IReactiveProperty<T>, IDisposable
	{
		[SerializeField]
		private T value;

		[NonSerialized]
		private System.Reactive.Subjects.Subject<T> m_changed;

		public ReactiveProperty()
		{
		}

		public ReactiveProperty(T initialValue) => value = initialValue;

		private System.Reactive.Subjects.Subject<T> Changed => m_changed ??= new System.Reactive.Subjects.Subject<T>();

		public bool HasValue => true;

		public T Value
		{
			get => value;
			set
			{
				if (EqualityComparer<T>.Default.Equals(this.value, value))
					return;
				SetValueAndForceNotify(value);
			}
		}

		public void SetValueAndForceNotify(T newValue)
		{
			value = newValue;
			Changed.OnNext(newValue);
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			observer.OnNext(value);
			return Changed.Subscribe(observer);
		}

		public void Dispose() => m_changed?.OnCompleted();

		public override string ToString() => value == null ? "(null)" : value.ToString();
	}

	[Serializable]
	public class IntReactiveProperty : ReactiveProperty<int>
	{
		public IntReactiveProperty() { }
		public IntReactiveProperty(int initialValue) : base(initialValue) { }
	}

	[Serializable]
	public class LongReactiveProperty : ReactiveProperty<long>
	{
		public LongReactiveProperty() { }
		public LongReactiveProperty(long initialValue) : base(initialValue) { }
	}

	[Serializable]
	public class FloatReactiveProperty : ReactiveProperty<float>
	{
		public FloatReactiveProperty() { }
		public FloatReactiveProperty(float initialValue) : base(initialValue) { }
	}

	[Serializable]
	public class DoubleReactiveProperty : ReactiveProperty<double>
	{
		public DoubleReactiveProperty() { }
		public DoubleReactiveProperty(double initialValue) : base(initialValue) { }
	}

	[Serializable]
	public class BoolReactiveProperty : ReactiveProperty<bool>
	{
		public BoolReactiveProperty() { }
		public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
	}

	[Serializable]
	public class StringReactiveProperty : ReactiveProperty<string>
	{
		public StringReactiveProperty() { }
		public StringReactiveProperty(string initialValue) : base(initialValue) { }
	}
}
