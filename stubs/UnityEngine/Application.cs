// UnityEngine.Application: plain stand-in; an Android player whose data folder an environment variable can point elsewhere.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		/// <summary>UNITY_PERSISTENT_DATA_PATH points it elsewhere; tests use a temporary folder.</summary>
		public static string persistentDataPath =>
			Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BombGame");

		/// <summary>The game's data folder: here a folder beside the saved data, made when asked for.</summary>
		public static string dataPath => Directory.CreateDirectory(Path.Combine(persistentDataPath, "Data")).FullName;

		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static bool isPlaying => true;

		public static string version { get; set; } = "1.0.0";

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Set by the host, as the device's network would be.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The addresses the game asked the device to open, in order; nothing is fetched.</summary>
		public static System.Collections.Generic.List<string> OpenedUrls { get; } = new System.Collections.Generic.List<string>();

		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			EngineHost.Broadcast("OnApplicationQuit");
			EngineHost.QuitRequested = true;
		}
	}
}
