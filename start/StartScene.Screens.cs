/*
 * Lays out every screen under one canvas object at runtime, each built by its own method from
 * named children and components. Those components' fields are filled through chained Set calls. Ui
 * and SoundButton make scene children, while PrefabChild and CoinsPanelPrefab make prefab parts
 * that the screens instantiate or hold as templates. Most panels start inactive so their screen
 * components decide when they show. The safe-area object is created first because both the
 * settings panel and its show button need it.
 */
using System.Collections.Generic;
using System.Linq;
using Audio;
using TMPro;
using UI.Views;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The screens on their canvas: the lobby with its coins panel, the level selection, the settings panel
	/// and its button, the rate-us popup, the sharing, and the loader of the game's assets.
	/// </summary>
	public static partial class StartScene
	{
		/// <summary>The store link the rate-us popup opens and the levels the level selection lays out a page.</summary>
		public const string AppLink = "market://details?id=com.game.bomb";
		/// <summary>
		/// Together with LevelPages this yields 3 × 2 = 6 level buttons, named Level1 to Level6.
		/// </summary>
		public const int LevelsPerPage = 3;
		public const int LevelPages = 2;

		private static void BuildScreens()
		{
			var canvas = new GameObject("ScreensCanvas");
			// Adding RectTransform replaces the object's plain Transform, so the canvas becomes a
			// UI layout root.
			canvas.AddComponent<RectTransform>();
			var safeArea = Ui<RectTransform>(canvas, "SafeArea").gameObject;

			// Each builder parents its screen directly under the canvas, so this call order is the
			// screens' sibling order.
			Menu(canvas);
			Game(canvas);
			Lobby(canvas);
			LevelSelection(canvas);
			Settings(canvas, safeArea);
			RateUs(canvas);
			Sharing(canvas);

			var loader = new GameObject("Loader");
			// The second path is the same resource name the UI builder registers for the coins
			// panel ("UI/" plus its id). This way the loader and the views config refer to one
			// registered prefab.
			loader.AddComponent<GameDataBase>().Set("m_assetPaths", new[] { "Splashscreen", "UI/" + PanelIds.CoinsPanel });
			loader.AddComponent<Loader>();
		}

		private static void Menu(GameObject canvas)
		{
			// The menu's Main content and its own coins panel copy both start hidden; MenuScreen
			// receives both.
			var menu = Ui<RectTransform>(canvas, "MenuScreen").gameObject;
			var main = Ui<RectTransform>(menu, "Main").gameObject;
			main.SetActive(false);
			// CoinsPanelPrefab builds a new prefab on every call, so this copy is independent of
			// the lobby's copy and of the registered one.
			var coinsView = Object.Instantiate(CoinsPanelPrefab(), menu.transform).GetComponent<CoinsPanelView>();
			coinsView.gameObject.SetActive(false);
			var giftShop = SoundButton(main, "GiftShopButton");
			var bonusTime = SoundButton(main, "BonusTimeButton");
			// Ui gives the hint object an Animator, and TutorialAnimation is added beside it with
			// the trigger names Play and Stop.
			var tutorial = Ui<Animator>(main, "TutorialHint").gameObject.AddComponent<TutorialAnimation>()
				.Set("playTrigger", "Play")
				.Set("stopTrigger", "Stop");
			menu.AddComponent<MenuScreen>()
				.Set("mainScreen", main)
				.Set("m_ScreenElementsTransforms", new[] { giftShop.transform, bonusTime.transform })
				.Set("playButton", Ui<PointerHandler>(main, "PlayButton"))
				.Set("m_GiftShopButton", giftShop)
				.Set("m_GiftShopButtonAnimator", giftShop.gameObject.AddComponent<Animator>())
				.Set("m_rvBonusTimeButton", bonusTime)
				.Set("m_rvBonusTimeButtonAnimator", bonusTime.gameObject.AddComponent<Animator>())
				.Set("m_animator", menu.AddComponent<Animator>())
				.Set("m_CoinsPanelView", coinsView)
				.Set("m_GreenPointRectTransform", Ui<RectTransform>(giftShop.gameObject, "GreenPoint"))
				.Set("m_RedPointRectTransform", Ui<RectTransform>(giftShop.gameObject, "RedPoint"))
				.Set("tutorial", tutorial);
		}

		private static void Game(GameObject canvas)
		{
			var screen = Ui<RectTransform>(canvas, "GameScreen").gameObject;
			var main = Ui<RectTransform>(screen, "Main").gameObject;
			main.SetActive(false);
			var window = Ui<RectTransform>(main, "GameWindow").gameObject;
			var clock = Ui<TextMeshProUGUI>(window, "Clock");

			// The back button gets the same click sound that SoundButton adds, then a BackButton
			// that holds this Button.
			var back = Ui<Button>(window, "BackButton");
			back.gameObject.AddComponent<ButtonClickSound>().Set("sound", SoundName.ButtonClick);
			back.gameObject.AddComponent<BackButton>().Set("_button", back);

			// The extra life window is a child of the screen, not of Main. Hiding Main therefore
			// does not hide it; it starts inactive by itself.
			var extraLife = Ui<RectTransform>(screen, "ExtraLifeWindow").gameObject;
			extraLife.SetActive(false);
			extraLife.AddComponent<ExtraLifeWindow>()
				.Set("timeText", Ui<TextMeshProUGUI>(extraLife, "Time"))
				.Set("timerImage", Ui<Image>(extraLife, "Timer"))
				.Set("m_ReviveAdButton", SoundButton(extraLife, "ReviveAdButton"))
				.Set("m_ReviveNoThanksButton", SoundButton(extraLife, "NoThanksButton"));

			var progress = Ui<RectTransform>(window, "ProgressBar").gameObject;
			// The level complete card starts hidden. ProgressBar gets it along with the level
			// text, the slider and a change time of 0.5.
			var card = Ui<Image>(progress, "LevelCompleteCard");
			card.gameObject.SetActive(false);
			progress.AddComponent<ProgressBar>()
				.Set("m_mainDummy", progress)
				.Set("m_levelText", Ui<TextMeshProUGUI>(progress, "Text"))
				.Set("m_levelProgression", Ui<Slider>(progress, "Slider"))
				.Set("m_levelProgressionChangeTime", 0.5f)
				.Set("m_levelCompleteCard", card)
				.Set("m_completedLevelEffect", Ui<Animator>(progress, "CompletedEffect"));

			var rank = Ui<RectTransform>(window, "RankBar").gameObject;
			// The segment is a prefab built only from PrefabChild parts; ProgressionBarUIHelper
			// receives it as segmentIcon instead of a scene object.
			var segment = EngineHost.CreatePrefab("Segment");
			segment.AddComponent<RectTransform>();
			segment.AddComponent<ProgressionBarSegment>()
				.Set("m_defusedIcon", PrefabChild<RectTransform>(segment, "DefusedIcon").gameObject)
				.Set("m_defusedSprite", new Sprite { name = "Defused" })
				.Set("m_activeSprite", new Sprite { name = "Active" })
				.Set("m_segmentLevel", PrefabChild<Text>(segment, "Level"))
				.Set("m_icon", PrefabChild<Image>(segment, "Icon"));
			var complete = Ui<RectTransform>(rank, "CompleteLevel").gameObject;
			// Scale zero makes the complete-level group invisible while the object stays active.
			complete.transform.localScale = Vector3.zero;
			rank.AddComponent<ProgressionBarUIHelper>()
				.Set("segmentsParent", Ui<RectTransform>(rank, "Segments").gameObject)
				.Set("currentLevelText", Ui<TextMeshProUGUI>(rank, "CurrentLevel"))
				.Set("nextLevelText", Ui<TextMeshProUGUI>(rank, "NextLevel"))
				.Set("segmentIcon", segment)
				.Set("m_segmentDefaultScale", Vector3.one)
				.Set("m_segmentSelectedScale", new Vector3(1.3f, 1.3f, 1f))
				.Set("m_segmentsSlider", Ui<Slider>(rank, "Slider"))
				.Set("m_completeLevelDummy", complete)
				.Set("m_nextLevelCompleteText", Ui<TextMeshProUGUI>(complete, "NextLevel"));

			Instructions(main);

			// The extra life window and back button are fetched again with GetComponent because
			// the chains that created them kept no reference.
			screen.AddComponent<GameScreen>()
				.Set("mainScreen", main)
				.Set("m_ScreenElementsTransforms", new[] { window.transform })
				.Set("clockGameObject", clock.gameObject)
				.Set("clockText", clock)
				.Set("m_PenaltyText", Ui<TextMeshProUGUI>(window, "Penalty"))
				.Set("m_PenaltyTextAnimator", Ui<Animator>(window, "PenaltyAnimator"))
				.Set("mainGameWindow", window)
				.Set("extraLifeWindow", extraLife.GetComponent<ExtraLifeWindow>())
				.Set("_backButton", back.GetComponent<BackButton>())
				.Set("m_animator", screen.AddComponent<Animator>());
		}

		/// <summary>
		/// The instructions panel and its step template: a numbered row for each module type of the
		/// level's bomb (the panel, then the numpad), a check mark and a crate step.
		/// </summary>
		private static void Instructions(GameObject main)
		{
			// The step is a prefab template: all its parts come from PrefabChild, and
			// InstructionsPanel receives the template itself.
			var step = EngineHost.CreatePrefab("InstructionStep");
			var hide = PrefabChild<RectTransform>(step, "Steps").gameObject;
			InstructionStepItem Item(ModuleType type)
			{
				// Each row is a child of Steps named after its enum value. For example,
				// ModuleType.Numpad gives a child named "Numpad" with its own Text child.
				var item = PrefabChild<RectTransform>(hide, type.ToString()).gameObject.AddComponent<InstructionStepItem>();
				item.moduleType = type;
				item.TMPROText = PrefabChild<TextMeshProUGUI>(item.gameObject, "Text");
				return item;
			}
			// The list order is the row order: index 0 is Button and index 1 is Numpad.
			var items = new List<InstructionStepItem> { Item(ModuleType.Button), Item(ModuleType.Numpad) };
			// Only the Numpad row gets step, step1 and step2 set to 1; the Button row keeps the
			// field defaults.
			items[1].step = items[1].step1 = items[1].step2 = 1;
			var checkMark = PrefabChild<Image>(step, "CheckMark").gameObject;
			checkMark.SetActive(false);
			var crate = PrefabChild<RectTransform>(step, "OpenCrate").gameObject.AddComponent<InstructionStepItemOpenCrate>();
			crate.gameObject.SetActive(false);
			step.AddComponent<InstructionUIHelper>()
				.Set("m_defaultTextBgColor", Color.white)
				.Set("m_defaultTextColor", Color.black)
				.Set("m_selectTextBgColor", Color.green)
				.Set("m_selectTextColor", Color.white)
				.Set("numberBgImage", PrefabChild<Image>(step, "NumberBg"))
				.Set("number", PrefabChild<TextMeshProUGUI>(step, "Number"))
				.Set("itens", items)
				.Set("m_SelectBgRectTransforms", new[] { PrefabChild<RectTransform>(step, "SelectedBg"), PrefabChild<RectTransform>(step, "DefaultBg") })
				.Set("hideElement", hide)
				.Set("checkMark", checkMark)
				.Set("openCrate", crate)
				.Set("m_HideInstructionStepDuration", 0.25f);

			var panel = Ui<RectTransform>(main, "Instructions").gameObject;
			var steps = Ui<RectTransform>(panel, "StepsPanel").gameObject;
			steps.SetActive(false);
			var locker = Ui<Image>(panel, "ScreenLocker").gameObject;
			locker.SetActive(false);
			// Only the touch screen is set on the returned component here. GetComponent below
			// fetches the same InstructionsPanel to fill the remaining fields.
			panel.AddComponent<InstructionsPanel>().instructionsTouchScreen = Ui<PointerHandler>(panel, "TouchScreen");
			var instructions = panel.GetComponent<InstructionsPanel>();
			instructions.stepInstruction = step;
			// The same step prefab is given as both the step template and the crate template; its
			// OpenCrate child carries the crate item.
			instructions.crateInstruction = step;
			instructions.instructionStepsParent = Ui<RectTransform>(steps, "Steps").gameObject;
			instructions.instructionsStepsPanel = steps;
			instructions.screenlocker = locker;
		}

		private static void Lobby(GameObject canvas)
		{
			var lobby = Ui<RectTransform>(canvas, "LobbyScreen").gameObject;
			// The lobby gets its own coins panel copy, inactive at first and handed to both
			// LobbyScreen and ShowCoinsPanel.
			var coinsView = Object.Instantiate(CoinsPanelPrefab(), lobby.transform).GetComponent<CoinsPanelView>();
			coinsView.gameObject.SetActive(false);
			var effect = Ui<RectTransform>(lobby, "AppearEffect").gameObject;
			effect.SetActive(false);
			var icon = Ui<Image>(lobby, "SkinsNotification");
			icon.gameObject.SetActive(false);
			lobby.AddComponent<LobbyScreen>()
				.Set("skinsButton", SoundButton(lobby, "SkinsButton"))
				.Set("playButton", SoundButton(lobby, "PlayButton"))
				.Set("skinsButtonNotificationIcon", icon)
				.Set("coinsPanelView", coinsView)
				.Set("appearEffect", effect);
			// AlbumScreen sits on the lobby object and points back at that object's LobbyScreen.
			lobby.AddComponent<AlbumScreen>().Set("_lobbyScreen", lobby.GetComponent<LobbyScreen>());
			// The lobby opens over the game scene, where the plain Show would stay hidden.
			var forceShow = System.Enum.ToObject(typeof(ShowCoinsPanel).GetNestedType("ShowType", System.Reflection.BindingFlags.NonPublic), 1);
			lobby.AddComponent<ShowCoinsPanel>().Set("coinsPanelView", coinsView).Set("showType", forceShow);
			// The lobby is deactivated only after all its components are attached and wired.
			lobby.SetActive(false);
		}

		private static void LevelSelection(GameObject canvas)
		{
			var screen = Ui<RectTransform>(canvas, "LevelSelectionScreen").gameObject;
			var managerObject = Ui<RectTransform>(screen, "LevelSelectionManager").gameObject;
			var pages = new List<GameObject>();
			var selectors = new List<LevelSelectorHelper>();
			// Worked example: page index 1 with i = 2 gives button Level6 (1 × 3 + 2 + 1) on
			// Page2. The selectors list holds all six buttons in that order.
			for (int page = 0; page < LevelPages; page++)
			{
				var pageObject = Ui<RectTransform>(managerObject, "Page" + (page + 1)).gameObject;
				pages.Add(pageObject);
				for (int i = 0; i < LevelsPerPage; i++)
				{
					var button = Ui<Button>(pageObject, "Level" + (page * LevelsPerPage + i + 1));
					// This Image on the button object becomes buttonImage, separate from the icon
					// Image on its child.
					var image = button.gameObject.AddComponent<Image>();
					var number = Ui<TextMeshProUGUI>(button.gameObject, "Number");
					selectors.Add(button.gameObject.AddComponent<LevelSelectorHelper>()
						.Set("buttonImage", image)
						.Set("levelButton", button)
						.Set("levelId", number)
						.Set("icon", Ui<Image>(button.gameObject, "Icon"))
						.Set("enabledIconSprite", new Sprite { name = "EnabledIcon" })
						.Set("disabledIconSprite", new Sprite { name = "DisabledIcon" })
						.Set("completedIconSprite", new Sprite { name = "CompletedIcon" })
						.Set("normalButton", new Sprite { name = "NormalButton" })
						.Set("completedButton", new Sprite { name = "CompletedButton" })
						.Set("disabledButton", new Sprite { name = "DisabledButton" }));
				}
			}
			var manager = managerObject.AddComponent<LevelSelectionManager>()
				.Set("levelSelectors", selectors.ToArray())
				.Set("levelPages", pages.ToArray())
				.Set("previousPageButton", SoundButton(screen, "PreviousPage"))
				.Set("nextPageButton", SoundButton(screen, "NextPage"));
			// The manager object is hidden once wired. LevelSelectionScreen lists it as its only
			// screen element and uses the screen object itself as mainScreen.
			managerObject.SetActive(false);
			screen.AddComponent<LevelSelectionScreen>()
				.Set("levelSelectionManager", manager)
				.Set("mainScreen", screen)
				.Set("m_ScreenElementsTransforms", new[] { managerObject.transform });
		}

		private static void Settings(GameObject canvas, GameObject safeArea)
		{
			var panel = Ui<RectTransform>(canvas, "SettingsPanel").gameObject;
			panel.AddComponent<Animator>();
			// Each toggle is a sound button with an Animator whose click is routed to
			// ToggleButton.OnClick.
			ToggleButton Toggle(string name)
			{
				var button = SoundButton(panel, name);
				var toggle = button.gameObject.AddComponent<ToggleButton>().Set("m_animator", button.gameObject.AddComponent<Animator>());
				button.onClick.AddListener(toggle.OnClick);
				return toggle;
			}
			var settings = panel.AddComponent<SettingsPanel>()
				.Set("m_safeArea", safeArea)
				.Set("m_particle", Ui<ParticleSystem>(panel, "Particle").gameObject)
				.Set("m_soundButton", Toggle("SoundButton"))
				.Set("m_vibrateButton", Toggle("VibrationButton"));
			// These listeners need the SettingsPanel instance, so they are added only after it is
			// built.
			SoundButton(panel, "CloseButton").onClick.AddListener(settings.HidePanel);
			SoundButton(panel, "PrivacyPolicyButton").onClick.AddListener(settings.ShowPrivacyPolicy);
			SoundButton(panel, "TermsOfUseButton").onClick.AddListener(settings.ShowTermsOfUse);

			// The show button sits on the canvas outside the panel, and unlike the panel's buttons
			// it has no click sound.
			var showButton = Ui<Button>(canvas, "SettingsButton");
			var show = showButton.gameObject.AddComponent<ShowSettingsScreenButton>()
				.Set("m_settingsPanel", settings)
				.Set("m_safeArea", safeArea);
			showButton.onClick.AddListener(show.OnClickShowSettings);
		}

		private static void RateUs(GameObject canvas)
		{
			var popup = Ui<RectTransform>(canvas, "RateUsPopup").gameObject;
			var root = Ui<RectTransform>(popup, "Root").gameObject;
			root.SetActive(false);
			var stars = Ui<RectTransform>(root, "Stars").gameObject;
			// Range(1, 5) yields 1 through 5, giving Star1 to Star5 under Stars, each with an
			// Image added.
			var buttons = Enumerable.Range(1, 5).Select(i =>
			{
				var star = Ui<Button>(stars, "Star" + i);
				star.gameObject.AddComponent<Image>();
				return star;
			}).ToList();
			var ui = popup.AddComponent<AndroidRateUsUI>()
				.Set("m_root", root)
				.Set("m_buttons", buttons)
				.Set("m_fillStar", new Sprite { name = "FillStar" })
				.Set("m_emptyStar", new Sprite { name = "EmptyStar" })
				.Set("m_stars", stars)
				.Set("m_noThanks", Ui<Button>(root, "NoThanks").gameObject)
				.Set("m_text", Ui<Text>(root, "Text").gameObject)
				.Set("m_thankYou", Ui<Text>(root, "ThankYou").gameObject)
				.Set("m_animator", popup.AddComponent<Animator>())
				.Set("m_glow", Ui<Image>(root, "Glow").gameObject);
			// Both NativeRateUS entries hold identical texts and the same AppLink.
			popup.AddComponent<NativeRateUSController>()
				.Set("m_androidRateUsUI", ui)
				.Set("m_nativeRateUSInstances", new[]
				{
					new NativeRateUS { title = "Rate us", message = "Do you like the game?", yes = "Rate", later = "Later", no = "No", appLink = AppLink },
					new NativeRateUS { title = "Rate us", message = "Do you like the game?", yes = "Rate", later = "Later", no = "No", appLink = AppLink }
				});
			// ShowIosRateUs is added with none of its fields set.
			popup.AddComponent<ShowIosRateUs>();
		}

		/// <summary>A button that plays the click sound.</summary>
		private static Button SoundButton(GameObject parent, string name)
		{
			var button = Ui<Button>(parent, name);
			button.gameObject.AddComponent<ButtonClickSound>().Set("sound", SoundName.ButtonClick);
			return button;
		}

		/// <summary>A child of a scene object, carrying the given component.</summary>
		private static T Ui<T>(GameObject parent, string name) where T : Component
		{
			var child = new GameObject(name);
			// Passing false keeps the child's local position, rotation and scale at their defaults
			// relative to the parent.
			child.transform.SetParent(parent.transform, false);
			// GetComponent returns a component the new object already has, such as Transform; any
			// other type is added.
			return child.GetComponent<T>() ?? child.AddComponent<T>();
		}
	}
}
