/*
 * Fills a popup with an entity's icon, its localized name with the next level number, and that
 * level's price, then reports buy and close presses. Init wires the buttons and returns the popup,
 * so a call like Init(...).Open(mesh) can chain.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace RaldeRa.Workshop
{
	public class UpgradeEntityPopup : MonoBehaviour
	{
		public Action<int> OnGetButtonClick { get; set; }

		public Action OnCloseButtonClick { get; set; }

		/// <summary>
		/// The price of the next level, when the currency button is pressed.
		/// </summary>
		public IObservable<int> OnBuyButtonClicked => onBuyButtonClicked;

		public IObservable<Unit> OnCloseButtonClicked => onCloseButtonClicked;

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

		private readonly Subject<int> onBuyButtonClicked = new Subject<int>();
		private readonly Subject<Unit> onCloseButtonClicked = new Subject<Unit>();

		/// <summary>
		/// Shows the entity and the price of its next level.
		/// </summary>
		public UpgradeEntityPopup Init(UpgradeWorkshopEntitiesConfig.Entity entity, UpgradeWorkshopEntitiesConfig.Entity.Level nextLevel)
		{
			icon.sprite = entity.icon;
			// The entity id is the localization key; the text is its translation, a space, then
			// the level, for example "<name> 3".
			descriptionText.text = I2.Loc.LocalizationManager.GetTranslation(entity.id) + " " + nextLevel.level;
			currencyButton.GetComponentInChildren<Text>().text = nextLevel.currencyAmount.ToString();
			// Clearing listeners first stops repeated Init calls from stacking handlers, so one
			// press reports only the latest price.
			currencyButton.onClick.RemoveAllListeners();
			currencyButton.onClick.AddListener(() =>
			{
				// The price is captured from nextLevel when Init runs; a currencyAmount of 150
				// sends 150 to both OnGetButtonClick and OnBuyButtonClicked.
				OnGetButtonClick?.Invoke(nextLevel.currencyAmount);
				onBuyButtonClicked.OnNext(nextLevel.currencyAmount);
			});
			closeButton.onClick.RemoveAllListeners();
			closeButton.onClick.AddListener(() =>
			{
				OnCloseButtonClick?.Invoke();
				onCloseButtonClicked.OnNext(Unit.Default);
			});
			return this;
		}

		/// <summary>
		/// Opens over the entity's mesh.
		/// </summary>
		public void Open(GameObject mesh)
		{
			gameObject.SetActive(true);
		}
	}
}
