/*
 * Drives a workshop screen that shows one skin and offers a way to get it: buy with coins, watch
 * an ad, or use it. Awake wires the fixed buttons once, forwarding clicks to Action callbacks and,
 * for close, to an observable. The three Init methods feed ChangeLevelSkin, which rebuilds the get
 * buttons' listeners and visibility on each call. OnEnable caches the coin label that
 * ChangeLevelSkin writes, so the screen must be enabled before any Init call.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace RaldeRa.Workshop
{
	public class UpgradeLevelScreen : MonoBehaviour
	{
		public Action OnNextSkinButtonClick { get; set; }

		public Action OnPreviousSkinButtonClick { get; set; }

		public Action<int> OnGetButtonClick { get; set; }

		public Action OnUseButtonClick { get; set; }

		public Action OnCloseButtonClick { get; set; }

		public IObservable<Unit> OnBackButtonClicked => onBackButtonClicked;

		/// <summary>
		/// The buy (coins) or watch-ad button.
		/// </summary>
		public IObservable<Unit> OnBuyButtonClicked => onBuyButtonClicked;

		/// <summary>
		/// The skin's price in coins, as the screen was last set up.
		/// </summary>
		public int Price { get; private set; }

		public GameObject ModelInstance { get; set; }

		public Transform ModelParent => modelParent;

		public UpgradeLevelLeftPanel LeftPanel => leftPanel;

		public Transform Character => character;

		/// <summary>
		/// Each button forwards only to a non-null callback; close also emits on the back
		/// observable after its callback, so Action and Rx subscribers both see it.
		/// </summary>
		private void Awake()
		{
			this.nextSkinButton.onClick.AddListener(delegate()
			{
				if (this.OnNextSkinButtonClick != null)
				{
					this.OnNextSkinButtonClick();
				}
			});
			this.previousSkinButton.onClick.AddListener(delegate()
			{
				if (this.OnPreviousSkinButtonClick != null)
				{
					this.OnPreviousSkinButtonClick();
				}
			});
			this.useButton.onClick.AddListener(delegate()
			{
				if (this.OnUseButtonClick != null)
				{
					this.OnUseButtonClick();
				}
			});
			this.closeButton.onClick.AddListener(delegate()
			{
				if (this.OnCloseButtonClick != null)
				{
					this.OnCloseButtonClick();
				}
				this.onBackButtonClicked.OnNext(Unit.Default);
			});
		}

		private void OnEnable()
		{
			this.currencyButtonText = this.currencyButton.GetComponentInChildren<Text>();
			// This listener only ever hides the ad button; ChangeLevelSkin is what shows it again.
			LoseAdsHelper.Instance.AddListenerOnLoseChanged(delegate()
			{
				if (LoseAdsHelper.Instance.IsAdFree.Value)
				{
					this.adButton.gameObject.SetActive(false);
				}
			});
		}

		private void OnDisable()
		{
			LoseAdsHelper.Instance.RemoveAllListenersLoseChanged();
		}

		/// <summary>
		/// The coin button is shown either way but can be pressed only with enough coins, e.g. 150
		/// coins against a price of 200 leaves it disabled.
		/// </summary>
		public void InitAsCurrency(string perkDescription, int currencyAmount)
		{
			this.ChangeLevelSkin(true, false, CurrencyManager.CurrentAmount >= currencyAmount, currencyAmount, perkDescription);
		}

		public void InitAsWatchAd(string perkDescription)
		{
			this.ChangeLevelSkin(false, false, true, 0, perkDescription);
		}

		/// <summary>
		/// Hides both get buttons and shows only the use button.
		/// </summary>
		public void InitAsUse(string perkDescription)
		{
			this.ChangeLevelSkin(false, true, true, 0, perkDescription);
		}

		public void ChangeLevelSkin(bool currencyActive, bool useActive, bool currencyEnabled, int currencyAmount, string perkDescription)
		{
			this.Price = currencyAmount;
			this.perkDescriptionText.text = I2.Loc.LocalizationManager.GetTranslation(perkDescription);
			// The ad button is shown unless ads are removed or the skin is to be bought with coins or only used.
			this.adButton.gameObject.SetActive(!currencyActive && !useActive && !LoseAdsHelper.Instance.IsAdFree.Value);
			this.currencyButton.gameObject.SetActive(currencyActive);
			this.currencyButton.interactable = currencyEnabled;
			// Old listeners are removed first so repeated setups do not stack handlers that would
			// fire once per earlier call.
			this.adButton.onClick.RemoveAllListeners();
			this.adButton.onClick.AddListener(delegate()
			{
				if (this.OnGetButtonClick != null)
				{
					// The ad button reports 0, so the handler tells it from the currency button.
					this.OnGetButtonClick(0);
				}
				this.onBuyButtonClicked.OnNext(Unit.Default);
			});
			this.currencyButton.onClick.RemoveAllListeners();
			// The closure captures this call's currencyAmount, so a click reports the price from
			// the latest setup.
			this.currencyButton.onClick.AddListener(delegate()
			{
				if (this.OnGetButtonClick != null)
				{
					this.OnGetButtonClick(currencyAmount);
				}
				this.onBuyButtonClicked.OnNext(Unit.Default);
			});
			// The label shows the amount even when the button is hidden, e.g. 0 after
			// InitAsWatchAd.
			this.currencyButtonText.text = currencyAmount.ToString();
			this.useButton.gameObject.SetActive(useActive);
		}

		[SerializeField]
		private Text perkDescriptionText;

		[SerializeField]
		private Button nextSkinButton;

		[SerializeField]
		private Button previousSkinButton;

		[SerializeField]
		private Button adButton;

		[SerializeField]
		private Button currencyButton;

		[SerializeField]
		private Button useButton;

		[SerializeField]
		private Button closeButton;

		private Text currencyButtonText;

		[SerializeField]
		private Transform modelParent;

		[SerializeField]
		private UpgradeLevelLeftPanel leftPanel;

		[SerializeField]
		private Transform character;

		private readonly Subject<Unit> onBackButtonClicked = new Subject<Unit>();

		private readonly Subject<Unit> onBuyButtonClicked = new Subject<Unit>();
	}
}
