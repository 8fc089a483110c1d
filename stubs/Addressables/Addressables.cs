// UnityEngine.AddressableAssets.Addressables: working replacement; a load returns what the start registered under the key (as Resources does) and completes at once.
namespace UnityEngine.AddressableAssets
{
	using UnityEngine.ResourceManagement.AsyncOperations;

	public static class Addressables
	{
		/// <summary>The key is an address or an AssetReference (its RuntimeKey).</summary>
		public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
		{
			object runtimeKey = key is AssetReference reference ? reference.RuntimeKey : key;
			return new AsyncOperationHandle<TObject>(EngineHost.LoadResource(runtimeKey?.ToString() ?? string.Empty) is TObject asset ? asset : default);
		}

		/// <summary>A copy of the prefab under the key, under the parent; null when nothing is registered there.</summary>
		public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null)
		{
			GameObject prefab = LoadAssetAsync<GameObject>(key).Result;
			return new AsyncOperationHandle<GameObject>(prefab == null ? null : Object.Instantiate(prefab, parent));
		}
	}
}
