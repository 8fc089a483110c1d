// UnityEngine.Events: working replacement; the persistent calls a scene or prefab holds (kept and cloned with it),
// then the listeners added at run time, are called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent
	{
		[NonSerialized]
		private List<UnityAction> m_listeners = new List<UnityAction>();

		[SerializeField]
		private List<PersistentCall> m_persistentCalls = new List<PersistentCall>();

		[Serializable]
		private class PersistentCall
		{
			public Object target;
			public string methodName;
		}

		internal void AddPersistentListener(Object target, string methodName) =>
			m_persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });

		public void AddListener(UnityAction call) => (m_listeners ??= new List<UnityAction>()).Add(call);

		public void RemoveListener(UnityAction call) => m_listeners?.Remove(call);

		public void RemoveAllListeners() => m_listeners?.Clear();

		public void Invoke()
		{
			// Only public parameterless methods are found. A missing method throws here, and a
			// destroyed target is still called; Unity skips both.
			foreach (PersistentCall call in m_persistentCalls)
				call.target.GetType().GetMethod(call.methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(call.target, null);
			if (m_listeners != null)
				foreach (UnityAction call in m_listeners.ToArray())
					call();
		}
	}

	/// <summary>
	/// Unlike Unity's, this generic event holds no persistent calls, so only listeners added at run
	/// time are ever called.
	/// </summary>
	[Serializable]
	public class UnityEvent<T0>
	{
		[NonSerialized]
		private List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => (m_listeners ??= new List<UnityAction<T0>>()).Add(call);

		public void RemoveListener(UnityAction<T0> call) => m_listeners?.Remove(call);

		public void RemoveAllListeners() => m_listeners?.Clear();

		public void Invoke(T0 arg0)
		{
			if (m_listeners != null)
				foreach (UnityAction<T0> call in m_listeners.ToArray())
					call(arg0);
		}
	}
}
