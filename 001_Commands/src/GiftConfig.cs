using Model.Item;

using UnityEngine;

/// <summary>
/// Base asset for every gift. Each subclass decides which item it grants through GetGiftItem.
/// </summary>
public abstract class GiftConfig : ScriptableObject
{
	
	/// <summary>
	/// A public field, so Unity serializes it into the asset.
	/// </summary>
	public string m_id;

	/// <summary>A level's gift: the level that gives it, its kind and how it shows.</summary>
	public int level;

	public GiftResource.GiftType type;

	public GiftViewConfig view;

	/// <summary>Where a gift is offered.</summary>
	public enum Position
	{
		MAIN
	}

	/// <summary>The gift's resource id in the gifts' resources.</summary>
	public string GetResource() => m_id;
	
	public abstract IItem GetGiftItem();
	
	public override string ToString()
	{
		return m_id;
	}
}
