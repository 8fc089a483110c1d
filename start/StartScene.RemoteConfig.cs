using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>
		/// The Firebase manager with the remote configs the build has (the ads', the wheel's and the
		/// lootbox's) and the waiter that loading waits on for the remote settings, up to its timeout.
		/// </summary>
		private static Waiting RemoteConfig()
		{
			var configs = ScriptableObject.CreateInstance<FirebaseConfigsManager>()
				.Set("m_configsPathes", new List<string> { "Configs/RaldetraAdsConfig", "Configs/WheelGiftConfig", "Configs/LootboxConfig" })
				.Set("m_firebaseConfigs", new List<FirebaseConfig> { AdsConfig(), WheelGiftConfig, s_lootboxConfig });
			new GameObject("FirebaseManager").AddComponent<FirebaseManager>()
				.Set("m_needFetch", true)
				.Set("m_firebaseConfigManagers", configs);
			return new GameObject("FirebaseWaiter").AddComponent<FirebaseWaiter>()
				.Set("m_timeout", 5f);
		}
	}
}
