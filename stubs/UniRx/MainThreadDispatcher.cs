// UniRx's MainThreadDispatcher: working replacement; the hidden object whose Update drives the timers and the value watches by the engine's frames.
using System;
using UnityEngine;

namespace UniRx
{
	public class MainThreadDispatcher : MonoBehaviour
	{
		private static MainThreadDispatcher s_instance;
		private static event Action s_update;

		static MainThreadDispatcher() => EngineHost.Resetting += () =>
		{
			s_instance = null;
			s_update = null;
		};

		/// <summary>Runs the action each frame until the returned handle is disposed.</summary>
		internal static IDisposable EveryUpdate(Action action)
		{
			_ = Instance;
			s_update += action;
			return System.Reactive.Disposables.Disposable.Create(() => s_update -= action);
		}

		internal static MainThreadDispatcher Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new GameObject("MainThreadDispatcher").AddComponent<MainThreadDispatcher>();
					DontDestroyOnLoad(s_instance.gameObject);
				}
				return s_instance;
			}
		}

		private void Update() => s_update?.Invoke();
	}
}
