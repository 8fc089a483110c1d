// Zenject SignalBus: small working replacement (declare, fire, subscribe and unsubscribe by signal type).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
	public class SignalBus
	{
		/// <summary>
		/// This stub's bus knows only the signals declared on itself, with no fallback to a bus of
		/// a parent container as Zenject's has.
		/// </summary>
		private readonly Dictionary<Type, List<(object key, Action<object> handler)>> m_subscriptions = new Dictionary<Type, List<(object, Action<object>)>>();

		public void DeclareSignal<TSignal>() => DeclareSignal(typeof(TSignal));

		public void DeclareSignal(Type signalType)
		{
			if (!m_subscriptions.ContainsKey(signalType))
				m_subscriptions[signalType] = new List<(object, Action<object>)>();
		}

		public bool IsSignalDeclared<TSignal>() => m_subscriptions.ContainsKey(typeof(TSignal));

		private List<(object key, Action<object> handler)> Subscriptions(Type signalType) =>
			m_subscriptions.TryGetValue(signalType, out var list) ? list : throw new ZenjectException($"Fired undeclared signal '{signalType.Name}'!");

		public void Fire<TSignal>() => Fire(Activator.CreateInstance<TSignal>());

		public void Fire<TSignal>(TSignal signal) => Fire((object)signal);

		public void Fire(object signal)
		{
			foreach (var subscription in Subscriptions(signal.GetType()).ToList())
				subscription.handler(signal);
		}

		public void TryFire<TSignal>() => TryFire(Activator.CreateInstance<TSignal>());

		public void TryFire<TSignal>(TSignal signal) => TryFire((object)signal);

		public void TryFire(object signal)
		{
			if (m_subscriptions.ContainsKey(signal.GetType()))
				Fire(signal);
		}

		public void Subscribe<TSignal>(Action callback) => Add(typeof(TSignal), callback, _ => callback());

		public void Subscribe<TSignal>(Action<TSignal> callback) => Add(typeof(TSignal), callback, s => callback((TSignal)s));

		public void Unsubscribe<TSignal>(Action callback) => Remove(typeof(TSignal), callback, true);

		public void Unsubscribe<TSignal>(Action<TSignal> callback) => Remove(typeof(TSignal), callback, true);

		public void TryUnsubscribe<TSignal>(Action callback) => Remove(typeof(TSignal), callback, false);

		public void TryUnsubscribe<TSignal>(Action<TSignal> callback) => Remove(typeof(TSignal), callback, false);

		private void Add(Type signalType, object key, Action<object> handler)
		{
			var list = Subscriptions(signalType);
			if (list.Any(s => Equals(s.key, key)))
				throw new ZenjectException($"Tried subscribing to the same signal '{signalType.Name}' with the same callback twice.");
			list.Add((key, handler));
		}

		private void Remove(Type signalType, object key, bool mustExist)
		{
			var list = Subscriptions(signalType);
			int index = list.FindIndex(s => Equals(s.key, key));
			if (index >= 0)
				list.RemoveAt(index);
			else if (mustExist)
				throw new ZenjectException($"Called unsubscribe for signal '{signalType.Name}' but could not find the given callback.");
		}
	}

	public class SignalBusInstaller : Installer<SignalBusInstaller>
	{
		public override void InstallBindings() => Container.Bind<SignalBus>().AsSingle();
	}

	public static class SignalExtensions
	{
		/// <summary>
		/// This stub resolves the SignalBus and declares on it at once, so SignalBusInstaller must
		/// run first, and it returns nothing for options such as RunAsync to follow; Zenject's
		/// extension adds a declaration binding and returns a binder.
		/// </summary>
		public static void DeclareSignal<TSignal>(this DiContainer container)
		{
			container.Resolve<SignalBus>().DeclareSignal<TSignal>();
		}
	}
}
