// UnityEngine.SceneManagement: working replacement; scenes are the ones the host registered with EngineHost.RegisterScene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	internal sealed class SceneData
	{
		public string name;
		public int buildIndex;
		public bool isLoaded;
		public readonly List<GameObject> roots = new List<GameObject>();
	}

	public struct Scene : IEquatable<Scene>
	{
		internal readonly SceneData m_data;

		internal Scene(SceneData data) => m_data = data;

		public string name => m_data?.name;
		public int buildIndex => m_data?.buildIndex ?? -1;
		public bool isLoaded => m_data != null && m_data.isLoaded;
		public int handle => m_data?.GetHashCode() ?? 0;
		/// <summary>
		/// A scene with no data gives an empty array here, while Unity throws an ArgumentException
		/// for an invalid scene.
		/// </summary>
		public GameObject[] GetRootGameObjects() => m_data?.roots.ToArray() ?? new GameObject[0];

		public bool Equals(Scene other) => m_data == other.m_data;
		public override bool Equals(object other) => other is Scene s && Equals(s);
		public override int GetHashCode() => handle;
		public static bool operator ==(Scene a, Scene b) => a.m_data == b.m_data;
		public static bool operator !=(Scene a, Scene b) => a.m_data != b.m_data;
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		internal static void ClearEvents()
		{
			sceneLoaded = null;
			sceneUnloaded = null;
			activeSceneChanged = null;
		}

		internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode) => sceneLoaded?.Invoke(scene, mode);

		internal static void RaiseSceneUnloaded(Scene scene) => sceneUnloaded?.Invoke(scene);

		public static int sceneCount => EngineHost.LoadedScenes.Count;

		public static Scene GetActiveScene() => new Scene(EngineHost.ActiveScene);

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded)
				return false;
			Scene previous = GetActiveScene();
			EngineHost.ActiveScene = scene.m_data;
			activeSceneChanged?.Invoke(previous, scene);
			return true;
		}

		public static Scene GetSceneAt(int index) => new Scene(EngineHost.LoadedScenes[index]);

		/// <summary>
		/// Only an exact name matches here, while Unity also accepts a scene's path; a name with no
		/// match gives a scene with no data, whose isLoaded is false and buildIndex -1.
		/// </summary>
		public static Scene GetSceneByName(string name) => new Scene(EngineHost.LoadedScenes.FirstOrDefault(s => s.name == name));

		/// <summary>As in the engine, the scene loads at the start of the next frame.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => EngineHost.QueueSceneLoad(sceneName, mode);

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(EngineHost.SceneNameAt(sceneBuildIndex), mode);

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => EngineHost.QueueSceneLoad(sceneName, mode);

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(EngineHost.SceneNameAt(sceneBuildIndex), mode);
	}
}
