/*
 * A gift config asset whose gift is a welding item carrying this config's id.
 */
using Model.Item;

using UnityEngine;

[CreateAssetMenu(fileName = "WeldingConfig", menuName = "UI/Resources/WeldingConfig", order = 0)]
public class WeldingConfig : GiftConfig
{
	
	public override IItem GetGiftItem()
	{
		return new WeldingItem { Id = m_id };
	}
}
