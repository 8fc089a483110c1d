using System.Collections.Generic;
using System.Linq;
using Installers;
using RaldeRa.Gifts;
using TMPro;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The level's results in the game scene (inactive until shown): the result screen with its coins bar and
	/// fly spawner, the victory panel (title, profit and multiplier, claim-by-ad, no-thanks, next and close
	/// buttons, the coins count, its fortune wheel and tool progress), the lootbox window, and the popups the
	/// panel shows: the bonus level's tool offer, the promoted level, rate-us and the tools acquired. The
	/// promoted levels' config joins the game's installer; the result screen shows the start scene's gift window.
	/// </summary>
	public static partial class StartScene
	{
		/// <summary>The level whose result promotes its gifts (one with a fortune wheel too), and those gifts.</summary>
		public static class PromotedLevel
		{
			public const int Number = 6;
			public const string MainGift = "coins_100";
			public const string SkinnedGift = "tools_hammer";
		}

		private static void BuildResults(SceneContext context)
		{
			var promoteLevels = ScriptableObject.CreateInstance<PromoteLevelsConfig>();
			promoteLevels.BonusLevels = new[]
			{
				new PromoteLevelsConfig.PromoteLevelConfig { m_levelNumber = PromotedLevel.Number, m_mainGiftId = PromotedLevel.MainGift, m_skinnedGiftId = PromotedLevel.SkinnedGift }
			};
			context.ScriptableObjectInstallers.OfType<BombGameInstaller>().First().Set("promoteLevelsConfig", promoteLevels);

			var canvas = new GameObject("ResultsCanvas");
			var canvasComponent = canvas.AddComponent<Canvas>();
			canvas.AddComponent<RectTransform>();

			var screen = Ui<RectTransform>(canvas, "ResultScreen").gameObject;
			var coinsView = Object.Instantiate(CoinsPanelPrefab(), screen.transform).GetComponent<CoinsPanelView>();
			coinsView.gameObject.SetActive(false);
			var lootbox = Ui<RectTransform>(canvas, "LootboxWindow").gameObject;
			lootbox.SetActive(false);
			screen.AddComponent<ResultUIScreen>()
				.Set("m_FlyItemsSpawner", CoinsFlySpawner(Ui<RectTransform>(screen, "FlyItemsSpawner").gameObject, canvasComponent, Ui<RectTransform>(screen, "CoinsTarget").transform))
				.Set("m_ResultVictoryUIManager", VictoryPanel(screen))
				.Set("m_GiftsManager", Object.FindObjectsOfType<GiftsManager>(true).First())
				.Set("m_CoinsView", coinsView)
				.Set("m_lootboxManager", lootbox.AddComponent<LootboxManager>());
			screen.SetActive(false);

			var popups = Ui<RectTransform>(canvas, "Popups").gameObject;
			BonusLevelPopup(popups);
			var promote = ResultPopup<PromoteLevelPopup>(popups, "PromoteLevelPopup", PopupType.PROMOTE_LEVEL);
			promote.Set("m_mainGiftText", Ui<TextMeshProUGUI>(promote.gameObject, "MainGift"))
				.Set("m_skinnedGiftText", Ui<TextMeshProUGUI>(promote.gameObject, "SkinnedGift"));
			SoundButton(promote.gameObject, "CloseButton").onClick.AddListener(promote.Close);
			ResultPopup<RateUSPopup>(popups, "ResultRateUsPopup", PopupType.RATE_US).Set("m_appLink", AppLink);
			var tools = ResultPopup<ToolAcquisitionPopup>(popups, "ToolAcquisitionPopup", PopupType.TOOL_ACQUISITION);
			tools.Set("m_titleText", Ui<TextMeshProUGUI>(tools.gameObject, "Title")).Set("m_toolsText", Ui<TextMeshProUGUI>(tools.gameObject, "Tools"));
			SoundButton(tools.gameObject, "CloseButton").onClick.AddListener(tools.Close);
		}

		private static T ResultPopup<T>(GameObject popups, string name, PopupType type) where T : Popup
		{
			var popup = Ui<RectTransform>(popups, name).gameObject;
			popup.SetActive(false);
			return popup.AddComponent<T>().Set("m_type", type);
		}

		private static void BonusLevelPopup(GameObject popups)
		{
			var popup = ResultPopup<BonusLevelPopup>(popups, "BonusLevelPopup", PopupType.BONUS_WIN);
			popup.Set("m_claimByAdButton", SoundButton(popup.gameObject, "ClaimByAdButton"))
				.Set("m_dismissButton", SoundButton(popup.gameObject, "DismissButton"))
				.Set("m_toolPreview", Ui<RectTransform>(popup.gameObject, "ToolPreview"));
		}

		/// <summary>
		/// The victory panel: the claim button's coins and multiplier labels, the buttons, the coins count on its
		/// 3D object, the wheel's layout with a wheel of its own and its progress, and the tool's progress.
		/// </summary>
		private static ResultVictoryUiManager VictoryPanel(GameObject screen)
		{
			var panel = Ui<RectTransform>(screen, "VictoryPanel").gameObject;
			var title = Ui<TextMeshProUGUI>(Ui<RectTransform>(panel, "Title").gameObject, "TitleText");
			var xInfo = Ui<RectTransform>(panel, "SoftCurrencyXInfo").gameObject;
			var claim = SoundButton(panel, "ClaimAdsButton");
			var noThanks = Ui<Button>(panel, "NoThanksButton");
			var noThanksText = Ui<TextMeshProUGUI>(noThanks.gameObject, "Text");
			noThanks.gameObject.SetActive(false);
			noThanksText.enabled = false;
			var close = SoundButton(panel, "CloseButton");
			var fx = Ui<ParticleSystem>(panel, "LevelCompletedFX").gameObject;
			fx.SetActive(false);

			var wheelLayout = Ui<RectTransform>(panel, "WheelFortune").gameObject;
			wheelLayout.SetActive(false);
			var wheel = Ui<RectTransform>(wheelLayout, "FortuneWheel").gameObject;
			wheel.SetActive(false);
			var wheelProgress = Ui<RectTransform>(panel, "WheelFortuneProgress").gameObject;
			wheelProgress.SetActive(false);

			var tool = Ui<TextMeshProUGUI>(panel, "Tool").gameObject;
			tool.SetActive(false);
			var toolFx = Ui<ParticleSystem>(panel, "ToolFX").gameObject;
			toolFx.SetActive(false);

			var coins3D = Ui<RectTransform>(panel, "Coins3D").gameObject;
			var ribbon = Ui<RectTransform>(panel, "Ribbon").gameObject;
			ribbon.SetActive(false);

			return panel.AddComponent<ResultVictoryUiManager>()
				.Set("titleText", title)
				.Set("softCurrencyXInfo", xInfo)
				.Set("softCurrencyXText", Ui<Text>(xInfo, "Multiplier"))
				.Set("claimAdsButton", claim)
				.Set("m_getButtonData", new ClaimAdsButtonsData.ButtonData { MoneyText = Ui<TextMeshProUGUI>(claim.gameObject, "Money") })
				.Set("m_multipleData", new ClaimAdsButtonsData.MultipleData { MultipleText = Ui<TextMeshProUGUI>(claim.gameObject, "Multiple"), MultipleIcon = Ui<Image>(claim.gameObject, "MultipleIcon") })
				.Set("nextButton", SoundButton(panel, "NextButton"))
				.Set("noThanksButton", noThanks)
				.Set("noThanksButtonText", noThanksText)
				.Set("closeButton", close)
				.Set("closeButtonText", Ui<TextMeshProUGUI>(close.gameObject, "Text"))
				.Set("fxLevelCompleted", fx)
				.Set("wheelFortuneGiftConfig", WheelGiftConfig)
				.Set("wheelFortuneLayout", wheelLayout)
				.Set("wheelFortuneManager", WheelOn(wheel))
				.Set("wheelFortuneFxOpen", Ui<ParticleSystem>(wheelLayout, "OpenFX"))
				.Set("wheelFortuneProgress", wheelProgress)
				.Set("wheelFortuneProgressForegroundImage", Ui<Image>(wheelProgress, "Foreground"))
				.Set("wheelFortuneProgressText", Ui<Text>(wheelProgress, "Text"))
				.Set("tool", tool)
				.Set("toolBackgroundImage", Ui<Image>(tool, "Background"))
				.Set("toolFillImage", Ui<Image>(tool, "Fill"))
				.Set("toolProgressText", Ui<TextMeshProUGUI>(tool, "Progress"))
				.Set("toolFxShow", toolFx)
				.Set("m_ui3DObject", coins3D.AddComponent<UI3DObject>()
					.Set("m_TargetObject", Ui<RectTransform>(coins3D, "Target").transform)
					.Set("m_coinsText", Ui<TextMeshProUGUI>(coins3D, "Coins")))
				.Set("m_ribbonTextObject", ribbon)
				.Set("m_ribbonText", Ui<TextMeshProUGUI>(ribbon, "Text"));
		}
	}
}
