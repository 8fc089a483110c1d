using UnityEngine;

namespace Game.Tests.Screens
{
	/// <summary>The screens' objects in the start scene, found by name as the scene holds them (inactive ones too).</summary>
	public static class Screens
	{
		/// <summary>Starts the game and runs until the game scene, which holds the screens, is loaded.</summary>
		public static void Start(string dataFolder = null)
		{
			Player.Start(dataFolder);
			Xunit.Assert.True(EngineHost.RunUntil(() => GameObject.Find("ScreensCanvas") != null, 5f), "the game scene did not load");
		}

		public static GameObject Get(string path) => GameObject.Find("ScreensCanvas").transform.Find(path).gameObject;

		public static T Get<T>(string path) where T : Component => Get(path).GetComponent<T>();

		public static void Click(string path) => Get<UnityEngine.UI.Button>(path).onClick.Invoke();
	}
}
