/*
 * Looks up gift entries in serialized groups by gift id and returns a gift's config, its icons, or
 * its model prefabs loaded from Resources paths. Each lookup scans the groups in order and takes
 * the first entry whose config id matches. An unknown id yields null at every step.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "GiftsResources", menuName = "UI/Resources/GiftsResources", order = 0)]
public class GiftsResources : ScriptableObject
{
	
	[SerializeField]
	protected GiftsResourcesGroup[] m_GiftsResourcesGroups;
	public GiftsResourcesGroup[] GiftsResourcesGroups
	{
		get {return m_GiftsResourcesGroups;}
	}
	
	public GiftConfig GetGiftConfig(string giftName)
	{
		return GetData(giftName)?.giftConfig;
	}
	
	/// <summary>
	/// A gift of the resources at random, for the position and level.
	/// </summary>
	public GiftConfig GetRandomGift(GiftConfig.Position position, int level)
	{
		// Draws uniformly from all entries of all groups, null configs included. The position and
		// the level are not used. Range's upper bound is exclusive, so with 3 entries the index is
		// 0, 1 or 2.
		var gifts = GiftsResourcesGroups.SelectMany(group => group.giftResourcesDatas).Select(data => data.giftConfig).ToArray();
		return gifts[UnityEngine.Random.Range(0, gifts.Length)];
	}

	public GameObject GetItemModelPrefab(string itemId)
	{
		return LoadPrefab(GetItemModelPrefabPath(itemId));
	}
	
	public string GetItemModelPrefabPath(string itemId)
	{
		return GetData(itemId)?.itemModelPrefabPath;
	}
	
	public GameObject GetItemModelForUIPrefab(string itemId)
	{
		return LoadPrefab(GetItemModelForUIPrefabPath(itemId));
	}
	
	public string GetItemModelForUIPrefabPath(string itemId)
	{
		return GetData(itemId)?.itemModelForUIPrefabPath;
	}
	
	public Sprite GetItemIconSprite(string itemId)
	{
		return GetData(itemId)?.giftIconSprite;
	}
	
	public Sprite GetItemSmallIconSprite(string itemId)
	{
		return GetData(itemId)?.giftSmallIconSprite;
	}

	private static GameObject LoadPrefab(string path)
	{
		// A null or empty path gives null without calling Resources.
		return string.IsNullOrEmpty(path) ? null : Resources.Load<GameObject>(path);
	}

	/// <summary>
	/// The first entry, across the groups in order, whose gift config has this id.
	/// </summary>
	private GiftResourcesData GetData(string id)
	{
		return m_GiftsResourcesGroups
			.SelectMany(group => group.giftResourcesDatas)
			.FirstOrDefault(data => data.giftConfig != null && data.giftConfig.m_id == id);
	}
}
