using System.Collections.Generic;
using System.Linq;
using Installers;
using TMPro;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>The level loop's settings: the bomb's time, the delays between its steps and the coins a level pays.</summary>
		public static class LevelLoop
		{
			public const float BombTime = 60f;
			public const float CompleteDelay = 2f;
			public const double BaseProfit = 100;
			public const double ProfitPerLevel = 10;
		}

		/// <summary>
		/// The game scene's level loop: the bombs' root with the first level's bomb in its holder (and
		/// its explosion), the package of the levels' bombs (their prefabs as addressables), the level
		/// manager with its screens, configs and the level's UI (the ready window), the room that offers
		/// the level on the menu, and the main background. Built with the bomb level, after the screens.
		/// </summary>
		private static void BuildLevelPackage(BombGameInstaller installer, GameObject levelPrefab, GameObject managers)
		{
			var bombsRoot = new GameObject("BombsRoot");
			var holder = new GameObject("BombHolder");
			holder.transform.SetParent(bombsRoot.transform, false);
			holder.AddComponent<ExplosionController>()
				.Set("m_explosion", holder.AddComponent<ParticleSystem>());
			var level = Object.Instantiate(levelPrefab, holder.transform);
			level.name = levelPrefab.name;

			GameObject[] prefabs = Levels.Select(name => name == BombLevel.Name ? levelPrefab : ModuleLevels.Prefabs[name]).ToArray();
			foreach (GameObject bomb in prefabs.Append(level))
			{
				bomb.GetComponent<BombInfo>().code = bomb.name;
				bomb.GetComponent<BombInfo>().time = LevelLoop.BombTime;
			}
			foreach (GameObject prefab in prefabs)
				EngineHost.RegisterResource(prefab.name, prefab);
			// Each level's bomb (the scene's for the first level), with as many kinds of module to solve as the bomb with the most has
			// (the wire level's five modules, each of its own kind; a connectable wire's kind is only set as it wakes).
			var package = ScriptableObject.CreateInstance<BombsLevelConfigAddressable>();
			package.UseBombsExtraTime = true;
			package.allBombsInfo = prefabs.Select((prefab, i) => new BombsLevelConfigAddressable.BombInfo
			{
				bombInfo = (i == 0 ? level : prefab).GetComponent<BombInfo>(),
				Prefab = new AssetReferenceGameObject(prefab.name)
			}).ToArray();
			package.modules = prefabs.Max(prefab => prefab.GetComponent<BombInfo>().ModuleSequences.SelectMany(s => s.Modules).Count(m => !(m is AnimationBy.AnimationBy)));

			installer
				.Set("bombsLevelConfig", package)
				.Set("objectLevelConfig", ScriptableObject.CreateInstance<ObjectLevelConfig>().Set("Configs", new ObjectLevelConfig.LevelObject[0]))
				.Set("roomsConfig", s_roomsConfig);

			var background = new GameObject("MainBackground");
			background.AddComponent<SpriteRenderer>();
			background.AddComponent<CALRIRO.GradientBackground>();

			var gameRoot = new GameObject("GameRoot");
			var fade = new GameObject("RoomFade").AddComponent<CanvasGroup>();
			fade.transform.SetParent(gameRoot.transform, false);
			managers.GetComponent<RoomsController>()
				.Set("m_gameRoot", gameRoot.transform)
				.Set("m_fade", fade);
			var cut = new GameObject("CutFX").AddComponent<ParticleSystem>();
			cut.transform.SetParent(managers.transform, false);
			managers.AddComponent<ALL_Controller>().Set("m_powerController", cut.gameObject.AddComponent<PowerController>().Set("m_cutFX", cut));
		}

		/// <summary>The result screen's lose panel: replay, menu, and the bonus time through an ad, with the coins the level paid.</summary>
		private static ResultLoseUIManager LosePanel(GameObject screen)
		{
			var panel = Ui<RectTransform>(screen, "LosePanel").gameObject;
			panel.SetActive(false);
			var replay = SoundButton(panel, "ReplayButton");
			var bonusTime = SoundButton(panel, "BonusTimeButton");
			return panel.AddComponent<ResultLoseUIManager>()
				.Set("m_ToReplayButton", replay)
				.Set("m_ToReplayButtonAnimator", replay.gameObject.AddComponent<Animator>())
				.Set("m_ToMenuButton", SoundButton(panel, "MenuButton"))
				.Set("m_bonusTimeButton", bonusTime)
				.Set("m_bonusTimeButtonAnimator", bonusTime.gameObject.AddComponent<Animator>())
				.Set("m_moneyProfit", Ui<TextMeshProUGUI>(panel, "Coins"));
		}

		/// <summary>The level manager and the level's UI, joined to the screens the scene holds.</summary>
		private static void BuildLevel()
		{
			var screens = GameObject.Find("ScreensCanvas");
			var menu = screens.GetComponentInChildren<MenuScreen>(true);
			var game = screens.GetComponentInChildren<GameScreen>(true);
			game.Set("m_reviveDuration", ReviveOffer.Duration)
				.Set("m_reviveTimeToAdd", ReviveOffer.TimeToAdd)
				.Set("m_reviveNoThanksDelay", ReviveOffer.NoThanksDelay)
				.Set("m_revivePlacement", ReviveOffer.Placement);
			Object.FindObjectOfType<RoomsController>().Set("m_menu", menu);

			var ui = GameObject.Find("GameUI");
			var ready = FlowChild(ui, "ReadyWindow");
			ready.AddComponent<TextMeshProUGUI>().text = "TAP TO PLAY";
			ready.SetActive(false);
			var gameOver = FlowChild(ui, "GameOver");
			gameOver.SetActive(false);
			var rank = FlowChild(ui, "RankBar").AddComponent<Slider>();
			rank.gameObject.AddComponent<ProgressBarController>();
			var tips = FlowChild(ui, "Tips").AddComponent<TextMeshProUGUI>();
			var levelUi = new GameObject("LevelUIManager").AddComponent<LevelUIManager>()
				.Set("m_gameScreen", game)
				.Set("m_readyWindow", ready)
				.Set("menu", menu)
				.Set("menuTimerContainerPanelAnimation", FlowChild(menu.mainScreen, "TimerContainer").AddComponent<MenuContainerPanel>())
				.Set("menuWorkshopPanelContainerPanel", FlowChild(menu.mainScreen, "WorkshopPanelContainer").AddComponent<MenuContainerPanel>())
				.Set("workshopSpecialistPanel", FlowChild(menu.mainScreen, "WorkshopSpecialistPanel").AddComponent<MenuContainerPanel>());

			var results = Object.FindObjectsOfType<ResultUIScreen>(true).Single();
			results.Set("m_ResultLoseUIManager", LosePanel(results.gameObject));
			var lootbox = Object.FindObjectsOfType<LootboxManager>(true).Single();
			SoundButton(lootbox.gameObject, "CloseButton").onClick.AddListener(lootbox.Close);

			var gameConfig = ScriptableObject.CreateInstance<GameConfig>();
			// The levels' awards, each shown as one of the gift configs.
			gameConfig.AwardConfig = new List<GameConfig.Award>
			{
				new GameConfig.Award { level = 4, type = (int)GiftResource.GiftType.Coins, triggerType = (int)GiftTriggerType.Level, view = new GiftViewConfig { giftName = "coins_100" } },
				new GameConfig.Award { level = 8, type = (int)GiftResource.GiftType.Tool_1, triggerType = (int)GiftTriggerType.Level, view = new GiftViewConfig { giftName = "tools_hammer" } }
			};
			var profit = ScriptableObject.CreateInstance<LevelSoftMoneyProfit>()
				.Set("m_baseProfit", LevelLoop.BaseProfit)
				.Set("m_profitPerLevel", LevelLoop.ProfitPerLevel);
			var manager = new GameObject("BombGameManager").AddComponent<BombGameManager>();
			manager
				.Set("menuScreen", menu)
				.Set("gameScreen", game)
				.Set("m_ResultUIScreen", results)
				.Set("lobbyScreen", screens.GetComponentInChildren<LobbyScreen>(true))
				.Set("m_CoinsPanelView", menu.GetComponentInChildren<CoinsPanelView>(true))
				.Set("gameOverObject", gameOver)
				.Set("rankBarUI", rank)
				.Set("tipsText", tips)
				.Set("m_camerasRoot", GameObject.Find("Cameras"))
				.Set("m_bombsRoot", GameObject.Find("BombsRoot").transform)
				.Set("m_gameConfig", gameConfig)
				.Set("m_LevelsConfig", s_levels)
				.Set("m_RaldetraAdsConfig", AdsConfig())
				.Set("m_Config", ScriptableObject.CreateInstance<Config>())
				.Set("m_LevelSoftMoneyProfit", profit)
				.Set("m_LevelMultipliers", ScriptableObject.CreateInstance<LevelMultipliers>().Set("m_multipliers", new[] { 2, 1, 3 }))
				.Set("m_skipLevelUI", ui.GetComponentInChildren<SkipLevelUI>())
				.Set("m_lootboxManager", lootbox)
				.Set("m_skipDelay", SkipDelay)
				.Set("currentBombAmount", 1)
				.Set("cutterRewardLevel", 1)
				.Set("screwdriverRewardLevel", 1)
				.Set("rotationSpeed", 60)
				.Set("mouseRotationSensitivity", 0.5f)
				.Set("victorySound", "sound_5")
				.Set("ingameMusic", "Game");
		}
	}
}
