// UnityEngine.MonoBehaviour: working replacement (lifecycle flags and coroutines, run by EngineHost).
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_onEnableCalled;
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				EngineHost.StopCoroutine(routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in EngineHost.Coroutines.Where(c => c.m_owner == this && c.m_root == routine).ToList())
				EngineHost.StopCoroutine(c);
		}

		/// <summary>Starts the script's coroutine method of that name.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			for (System.Type t = GetType(); t != null; t = t.BaseType)
			{
				var method = t.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (method != null)
					return StartCoroutine((IEnumerator)method.Invoke(this, null));
			}
			return null;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost.Coroutines.Where(c => c.m_owner == this).ToList())
				EngineHost.StopCoroutine(c);
		}

		/// <summary>
		/// Invoke runs as a coroutine here, so StopAllCoroutines cancels it, unlike Unity, where
		/// only CancelInvoke stops a pending Invoke.
		/// </summary>
		public void Invoke(string methodName, float time) => StartCoroutine(InvokeRoutine(methodName, time));

		private IEnumerator InvokeRoutine(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			EngineHost.Call(this, methodName);
		}

		public static void print(object message) => Debug.Log(message);
	}
}
