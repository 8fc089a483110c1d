using UnityEngine;
using UnityEngine.UI;

namespace RaldeRa.Workshop
{
	/// <summary>
	/// The level screen's panel with the player's coins and the skin's price.
	/// </summary>
	public class UpgradeLevelLeftPanel : MonoBehaviour
	{
		[SerializeField] private Text currencyText;
		[SerializeField] private Text priceText;

		public void UpdateState(double currency, int price)
		{
			currencyText.text = ((long)currency).ToString();
			priceText.text = price.ToString();
		}
	}
}
