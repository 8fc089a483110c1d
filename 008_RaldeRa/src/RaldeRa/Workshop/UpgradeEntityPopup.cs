using System;
using UnityEngine;
using UnityEngine.UI;

namespace RaldeRa.Workshop
{
	public class UpgradeEntityPopup : MonoBehaviour
	{
		/// <summary>
		/// Called with an int argument when a get option is chosen from the ad or currency button.
		/// </summary>
		public Action<int> OnGetButtonClick { get; set; }

		/// <summary>
		/// Called when the close button is pressed.
		/// </summary>
		public Action OnCloseButtonClick { get; set; }

		[SerializeField]
		private Image icon;

		[SerializeField]
		private Text descriptionText;

		[SerializeField]
		private Button adButton;

		[SerializeField]
		private Button currencyButton;

		[SerializeField]
		private Button closeButton;
	}
}
