/*
 * A gift config asset whose gift is a tools item carrying this config's id.
 */
using Model.Item;

using UnityEngine;

[CreateAssetMenu(fileName = "ToolsConfig", menuName = "UI/Resources/ToolsConfig", order = 0)]
public class ToolsConfig : GiftConfig
{
	
	public override IItem GetGiftItem()
	{
		return new ToolsItem { Id = m_id };
	}
}
