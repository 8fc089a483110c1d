// UnityEngine.AddressableAssets.AssetReference: working replacement; a reference to an Addressable by its key.
using System;

namespace UnityEngine.AddressableAssets
{
	[Serializable]
	public class AssetReference
	{
		[SerializeField] private string m_AssetGUID;

		public AssetReference(string guid)
		{
			m_AssetGUID = guid;
		}

		public virtual object RuntimeKey => m_AssetGUID;

		/// <summary>The loaded asset: what the start registered under the key (loads complete at once).</summary>
		public virtual Object Asset => EngineHost.LoadResource(m_AssetGUID) as Object;
	}
}
