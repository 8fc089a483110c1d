// UnityEngine.Events.UnityEvent<T0, T1>: working replacement; listeners added at run time are called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent<T0, T1>
	{
		[NonSerialized]
		private List<UnityAction<T0, T1>> m_listeners = new List<UnityAction<T0, T1>>();

		public void AddListener(UnityAction<T0, T1> call) => (m_listeners ??= new List<UnityAction<T0, T1>>()).Add(call);

		public void RemoveListener(UnityAction<T0, T1> call) => m_listeners?.Remove(call);

		public void Invoke(T0 arg0, T1 arg1)
		{
			if (m_listeners != null)
				foreach (UnityAction<T0, T1> call in m_listeners.ToArray())
					call(arg0, arg1);
		}
	}
}
