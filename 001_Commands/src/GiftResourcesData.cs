using UnityEngine;

/// <summary>
/// Serializable, so Unity can embed it in assets and edit it in the inspector.
/// </summary>
[System.Serializable]
public class GiftResourcesData
{
	
	public GiftConfig giftConfig;
	
	public Sprite giftIconSprite;
	
	public Sprite giftSmallIconSprite;

	/// <summary>
	/// Resources paths of the item's model and of its model for the UI.
	/// </summary>
	public string itemModelPrefabPath;

	public string itemModelForUIPrefabPath;
	
	public override string ToString()
	{
		return $"{giftConfig}";
	}
}
