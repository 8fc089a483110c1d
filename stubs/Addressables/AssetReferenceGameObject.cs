// UnityEngine.AddressableAssets.AssetReferenceGameObject: working replacement; a reference to an Addressable prefab.
using System;

namespace UnityEngine.AddressableAssets
{
	[Serializable]
	public class AssetReferenceGameObject : AssetReference
	{
		public AssetReferenceGameObject(string guid) : base(guid)
		{
		}
	}
}
