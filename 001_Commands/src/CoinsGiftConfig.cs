/*
 * A gift config asset whose gift is a coins currency item holding the configured amount.
 */
using Model.Item;
using Model.Item.Currency;

using UnityEngine;

[CreateAssetMenu(fileName = "CoinsGiftConfig", menuName = "UI/Resources/CoinsGiftConfig", order = 0)]
public class CoinsGiftConfig : GiftConfig
{
	
	public double m_value;
	
	
	public override IItem GetGiftItem()
	{
		return new CoinsCurrency { Value = m_value };
	}
}
