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
	
	public override string ToString()
	{
		return null;
	}
}
