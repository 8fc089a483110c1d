using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>
		/// The Firebase manager with its configs' list (no remote configs are in the build yet) and the
		/// waiter that loading waits on for the remote settings, up to its timeout.
		/// </summary>
		private static Waiting RemoteConfig()
		{
			var configs = ScriptableObject.CreateInstance<FirebaseConfigsManager>()
				.Set("m_configsPathes", new List<string>())
				.Set("m_firebaseConfigs", new List<FirebaseConfig>());
			new GameObject("FirebaseManager").AddComponent<FirebaseManager>()
				.Set("m_needFetch", true)
				.Set("m_firebaseConfigManagers", configs);
			return new GameObject("FirebaseWaiter").AddComponent<FirebaseWaiter>()
				.Set("m_timeout", 5f);
		}
	}
}
