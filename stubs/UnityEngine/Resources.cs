// UnityEngine.Resources: working replacement; Load returns what the start registered under that path, else null.
namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => EngineHost.LoadResource(path) as T;

		public static Object Load(string path) => EngineHost.LoadResource(path);
	}
}
