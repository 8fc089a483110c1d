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
	}
}
