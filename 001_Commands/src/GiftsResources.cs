using UnityEngine;

[CreateAssetMenu(fileName = "GiftsResources", menuName = "UI/Resources/GiftsResources", order = 0)]
public class GiftsResources : ScriptableObject
{
	
	[SerializeField]
	protected GiftsResourcesGroup[] m_GiftsResourcesGroups;
	/// <summary>
	/// Exposes the serialized array itself. Changes made through it affect the asset's data.
	/// </summary>
	public GiftsResourcesGroup[] GiftsResourcesGroups
	{
		get {return null;}
	}
	
	/// <summary>
	/// Lookup by gift name. The other lookups take an item id.
	/// </summary>
	public GiftConfig GetGiftConfig(string giftName)
	{
		return null;
	}
	
	public GameObject GetItemModelPrefab(string itemId)
	{
		return null;
	}
	
	/// <summary>
	/// Each prefab lookup has a matching method that returns a path.
	/// </summary>
	public string GetItemModelPrefabPath(string itemId)
	{
		return null;
	}
	
	public GameObject GetItemModelForUIPrefab(string itemId)
	{
		return null;
	}
	
	public string GetItemModelForUIPrefabPath(string itemId)
	{
		return null;
	}
	
	public Sprite GetItemIconSprite(string itemId)
	{
		return null;
	}
	
	public Sprite GetItemSmallIconSprite(string itemId)
	{
		return null;
	}
}
