// UnityEngine.ScriptableObject: working replacement; a config asset is a plain object whose fields the host sets.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

		public static ScriptableObject CreateInstance(Type type)
		{
			var asset = (ScriptableObject)Activator.CreateInstance(type, true);
			asset.name = type.Name;
			EngineHost.Call(asset, "Awake");
			EngineHost.Call(asset, "OnEnable");
			return asset;
		}
	}
}
