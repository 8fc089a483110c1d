/*
 * Completes the workshop scene with its screen. WorkshopScreen creates the camera with its virtual
 * cameras, the environment with its characters, and an inactive UI with three upgrade cards. It
 * then sets all of these on the WorkshopView and registers the view as a module. Finally,
 * UpgradeScreens adds the upgrade entity and level skin prefabs and their configs to a new
 * UpgradeWorkshop object. Small local functions make the cards, virtual cameras and popup buttons,
 * so every copy gets the same children.
 */
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using CALRIRO.Model;
using I2.Loc;
using RaldeRa.Workshop;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	/// <summary>
	/// The workshop's screen in the workshop scene: the workshop module (its environment with the characters and
	/// the upgradable entities, and its interface with the upgrade, coefficient and cash machine cards, play and
	/// close, the income label and the upgrade hint), the cameras of its levels, and the upgrade screens with their
	/// configs.
	/// </summary>
	public static partial class StartScene
	{
		/// <summary>
		/// Builds, in order, the camera, the environment, the screen UI, the module registrar, the
		/// view's fields and then the upgrade screens. machine must be the CashMachineCalculation
		/// on the machine object, since the cash machine's upgrade effect is made under its
		/// GameObject.
		/// </summary>
		private static void WorkshopScreen(WorkshopView view, CashMachineCalculation machine, WorkshopStatusManager status,
			CoefficientConfig coefficients, GameObject workshopItem, GameObject customLamp)
		{
			var camera = new GameObject("WorkshopCamera");
			// Placed at (100, 5, 90): 5 units above and 10 units in front of the cash machine at
			// (100, 0, 100).
			camera.transform.position = new Vector3(100f, 5f, 90f);
			camera.AddComponent<Camera>();
			// The CinemachineBrain lets the virtual cameras made below drive this Camera.
			camera.AddComponent<CinemachineBrain>();
			// Each virtual camera is a child of the camera, offset only by z along its local axis.
			CinemachineVirtualCamera VirtualCamera(string name, float z)
			{
				var virtualCamera = WorkshopObject(camera, name, typeof(CinemachineVirtualCamera));
				virtualCamera.transform.localPosition = new Vector3(0f, 0f, z);
				return virtualCamera.GetComponent<CinemachineVirtualCamera>();
			}
			// Four level cameras: level 1 to 4 gives startLevel 0 to 3 (the workshop's levels in
			// WorkshopLevels), names Level1Camera to Level4Camera and local z 1 to 4. For example,
			// Level3Camera has startLevel 2 and sits at z 3.
			var levelCameras = Enumerable.Range(1, 4)
				.Select(level => new WorkshopLevelCameraItem { startLevel = level - 1, cinemachineVirtualCamera = VirtualCamera("Level" + level + "Camera", level) })
				.ToArray();

			var environment = new GameObject("WorkshopEnvironment");
			var characters = WorkshopObject(environment, "Characters");
			// Characters are named by item id; character_robot matches the gift on cash machine
			// level 1.
			WorkshopCharacter(characters, "character_robot");
			WorkshopCharacter(characters, "character_engineer");
			var entitiesRoot = WorkshopObject(environment, "Entities");
			// The environment is built inactive, as the UI is below; the children added before
			// this stay inside it and are inactive with it.
			environment.SetActive(false);

			var ui = new GameObject("WorkshopScreenUI", typeof(RectTransform), typeof(Canvas));
			// Builds one card with its image, horizontal layout, money icon and price, level and
			// text labels, and returns its button. The reward object is made under ui beside the
			// card, not inside it, and is named after the card plus Reward, such as
			// UpgradeCardReward.
			Button Card(string name, out GameObject rewardUI, out Image image, out Image money, out TextMeshProUGUI price,
				out TextMeshProUGUI level, out TextMeshProUGUI text, out LayoutGroup layout)
			{
				var card = WorkshopObject(ui, name, typeof(RectTransform), typeof(Image), typeof(Button), typeof(HorizontalLayoutGroup));
				image = card.GetComponent<Image>();
				layout = card.GetComponent<HorizontalLayoutGroup>();
				money = WorkshopObject(card, "Money", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
				price = WorkshopObject(card, "Price", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
				level = WorkshopObject(card, "Level", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
				text = WorkshopObject(card, "Text", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
				rewardUI = WorkshopObject(ui, name + "Reward", typeof(RectTransform), typeof(Image), typeof(Button));
				return card.GetComponent<Button>();
			}
			Button upgrade = Card("UpgradeCard", out var upgradeReward, out var upgradeImage, out var upgradeMoney, out var upgradePrice,
				out var upgradeLevel, out var upgradeText, out var upgradeLayout);
			Button coef = Card("CoefficientCard", out var coefReward, out var coefImage, out var coefMoney, out var coefPrice,
				out var coefLevel, out var coefText, out var coefLayout);
			Button cash = Card("CashMachineCard", out var cashReward, out var cashImage, out var cashMoney, out var cashPrice,
				out var cashLevel, out var cashText, out var cashLayout);
			// Each card's own button and its reward button go to separate handlers on the view.
			upgrade.onClick.AddListener(view.UpWorkshopLevel);
			coef.onClick.AddListener(view.UpgradeRewardCoefficient);
			cash.onClick.AddListener(view.UpgradeCashMachine);
			upgradeReward.GetComponent<Button>().onClick.AddListener(view.OnUpgradeRewardClick);
			coefReward.GetComponent<Button>().onClick.AddListener(view.OnCoefRewardClick);
			cashReward.GetComponent<Button>().onClick.AddListener(view.OnCashMachineRewardClick);
			WorkshopObject(ui, "PlayButton", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(view.OnPlayBtnClick);
			WorkshopObject(ui, "CloseButton", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(view.OnCloseWorkshopView);
			// The income label carries I2 Localization's LocalizationParamsManager, which the view
			// receives as m_incomeCounter.
			var income = WorkshopObject(ui, "Income", typeof(TextMeshProUGUI), typeof(LocalizationParamsManager)).GetComponent<LocalizationParamsManager>();
			// The hint is added while the UI is still active, and then the whole UI is switched
			// off.
			UpgradeHint(ui, upgrade);
			ui.SetActive(false);

			// The registrar sits on the view's own GameObject and gets the camera, environment and
			// UI under the view's module name; the view also keeps it as m_moduleRegistrar.
			var registrar = view.gameObject.AddComponent<ModuleRegistrar>()
				.Set("m_name", WorkshopView.ModuleName)
				.Set("m_camera", camera.GetComponent<Camera>())
				.Set("m_environment", environment)
				.Set("m_ui", ui);
			// All the parts above meet on the view here. The two UpgradeFX particle systems are
			// children of the environment and of the cash machine. m_getCharacterGift is found
			// with FindObjectOfType, so the getter Workshop added in the start scene must still be
			// loaded, which the additive load keeps; otherwise the field is null. The ToGame,
			// Workshop and Transition virtual cameras are made at local z 0, at the camera's own
			// position.
			view.Set("workshopUiRoot", ui)
				.Set("m_colorMaxLevelMoney", Color.gray)
				.Set("m_spriteMaxLevelUpgrade", new Sprite { name = "max_upgrade" })
				.Set("m_spriteMaxLevelCoef", new Sprite { name = "max_coefficient" })
				.Set("m_spriteMaxLevelCashMachine", new Sprite { name = "max_cash_machine" })
				.Set("m_spriteMaxLevelMoney", new Sprite { name = "not_enough_money" })
				.Set("m_fxPlayerUpdate", WorkshopObject(environment, "UpgradeFX", typeof(ParticleSystem)).GetComponent<ParticleSystem>())
				.Set("m_fxCashMachineUpdate", WorkshopObject(machine.gameObject, "UpgradeFX", typeof(ParticleSystem)).GetComponent<ParticleSystem>())
				.Set("m_buttonUpgrade", upgrade).Set("m_buttonCoef", coef).Set("m_buttonCashMachine", cash)
				.Set("m_incomeCounter", income)
				.Set("m_buttonCashMachineRewardUI", cashReward).Set("m_buttonCashMachineImage", cashImage).Set("m_buttonCashMachineMoneyImage", cashMoney)
				.Set("m_textCashMachinePrice", cashPrice).Set("m_textCashMachineLevel", cashLevel).Set("m_textCashMachineText", cashText).Set("m_CashMachineLayoutGroup", cashLayout)
				.Set("m_buttonUpgradeRewardUI", upgradeReward).Set("m_buttonUpgradeImage", upgradeImage).Set("m_buttonUpgradeMoneyImage", upgradeMoney)
				.Set("m_textUpgradePrice", upgradePrice).Set("m_textUpgradeLevel", upgradeLevel).Set("m_textUpgradeText", upgradeText).Set("m_UpgradeLayoutGroup", upgradeLayout)
				.Set("m_buttonCoefRewardUI", coefReward).Set("m_buttonCoefImage", coefImage).Set("m_buttonCoefMoneyImage", coefMoney)
				.Set("m_textCoefPrice", coefPrice).Set("m_textCoefLevel", coefLevel).Set("m_textCoefText", coefText).Set("m_CoefLayoutGroup", coefLayout)
				.Set("m_environmentsList", new List<GameObject> { workshopItem, characters })
				.Set("m_custom_environmentsList", new List<GameObject> { customLamp })
				.Set("m_cashMachine", machine)
				.Set("m_getCharacterGift", Object.FindObjectOfType<GetCharacterGift>())
				.Set("m_coefficientConfig", coefficients)
				.Set("m_moduleRegistrar", registrar)
				.Set("m_WorkshopStatusManager", status)
				.Set("m_ToGameCinemachineVirtualCamera", VirtualCamera("ToGameCamera", 0f))
				.Set("m_WorkshopCinemachineVirtualCamera", VirtualCamera("WorkshopCamera", 0f))
				.Set("m_WorkshopCinemachineTransitionVirtualCamera", VirtualCamera("TransitionCamera", 0f))
				.Set("m_WorkshopLevelCameraItems", levelCameras);

			// Built last, under the same screen UI, with the environment's Entities object as the
			// root for entities.
			UpgradeScreens(ui, entitiesRoot);
		}

		/// <summary>A character of the workshop, named after its item, that turns toward two points.</summary>
		private static void WorkshopCharacter(GameObject parent, string id)
		{
			// The object is named after the id and gets an Animator and a MeshRenderer; its logic
			// data refers to that same Animator.
			var character = WorkshopObject(parent, id, typeof(Animator), typeof(MeshRenderer));
			// The two points face 90 and 270 degrees about Y, opposite each other. The same array
			// is passed as the spawn positions, so both fields share one array.
			var data = new CharacterLogicData
			{
				m_Animator = character.GetComponent<Animator>(),
				m_AnimationState = SelectAnimation.AnimationState.Walk,
				walk_animation_name = "Walk",
				idle_animation_name = "Idle",
				walk_animation_speed = 1.2f,
				walk_animation_multiplier = 0.5f,
				rotation_duration = 0.5f,
				m_Points = new[] { new CharacterPointItem { AnglyY = 90f }, new CharacterPointItem { AnglyY = 270f } }
			};
			// Each call creates its own AppearanceFX prefab for that character.
			var fx = EngineHost.CreatePrefab("AppearanceFX").AddComponent<ParticleSystem>();
			character.AddComponent<CharacterView>()
				.Set("m_CharacterLogicData", data)
				.Set("m_SpawnPositions", data.m_Points)
				.Set("m_AppearanceFXPrefab", fx);
		}

		/// <summary>The upgrade hint over the upgrade card, with its own button.</summary>
		private static void UpgradeHint(GameObject ui, Button upgrade)
		{
			// The hint root stays active under the UI, while its Hint child, which holds the OK
			// button, and its background start inactive.
			var hint = WorkshopObject(ui, "Tutorial", typeof(RectTransform));
			var obj = WorkshopObject(hint, "Hint", typeof(RectTransform));
			obj.SetActive(false);
			var background = WorkshopObject(hint, "Background", typeof(SpriteRenderer));
			background.SetActive(false);
			// Card always gives a card a RectTransform, so the target is the upgrade card's own
			// transform.
			hint.AddComponent<Tutorial>()
				.Set("m_target", upgrade.GetComponent<RectTransform>() ?? upgrade.gameObject.AddComponent<RectTransform>())
				.Set("m_tutorialObj", obj)
				.Set("m_buttonTutorial", WorkshopObject(obj, "OkButton", typeof(RectTransform), typeof(Button)).GetComponent<Button>())
				.Set("m_upgradeWorkshop", upgrade)
				.Set("m_backgroung", background.GetComponent<SpriteRenderer>());
		}

		/// <summary>
		/// The entities with their bubbles and popup, and the level skin screen opened from the progress bar.
		/// </summary>
		private static void UpgradeScreens(GameObject ui, GameObject entitiesRoot)
		{
			// The progress bar sits under UpgradeRoot, which UpgradeWorkshop gets as uiRoot; its
			// Button is on the bar itself.
			var uiRoot = WorkshopObject(ui, "UpgradeRoot", typeof(RectTransform));
			var bar = WorkshopObject(uiRoot, "LevelProgressBar", typeof(RectTransform));
			bar.AddComponent<UpgradeLevelProgressBar>()
				.Set("levelText", WorkshopObject(bar, "Level", typeof(Text)).GetComponent<Text>())
				.Set("button", bar.AddComponent<Button>())
				.Set("progressSlider", WorkshopObject(bar, "Progress", typeof(Slider)).GetComponent<Slider>());

			// The entity, bubble, popup and level screen are created as prefabs through EngineHost
			// and are handed to UpgradeWorkshop rather than placed in the UI.
			var entity = EngineHost.CreatePrefab("Entity");
			entity.AddComponent<UpgradeWorkshopEntity>().Set("bubblePlaceholder", WorkshopObject(entity, "BubblePlaceholder").transform);
			var bubble = EngineHost.CreatePrefab("UpgradeBubble");
			bubble.AddComponent<RectTransform>();
			bubble.AddComponent<UpgradeBubble>()
				.Set("icon", bubble.AddComponent<Image>())
				.Set("button", bubble.AddComponent<Button>());
			var popup = EngineHost.CreatePrefab("UpgradeEntityPopup");
			popup.AddComponent<CanvasGroup>();
			// Makes a child with a RectTransform and a Button; both the entity popup and the level
			// screen use it for their buttons.
			Button PopupButton(GameObject parent, string name) => WorkshopObject(parent, name, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
			var currency = PopupButton(popup, "CurrencyButton");
			// The currency button has a Price text child, as the level screen's currency button
			// does below.
			WorkshopObject(currency.gameObject, "Price", typeof(Text));
			popup.AddComponent<UpgradeEntityPopup>()
				.Set("icon", WorkshopObject(popup, "Icon", typeof(Image)).GetComponent<Image>())
				.Set("descriptionText", WorkshopObject(popup, "Description", typeof(Text)).GetComponent<Text>())
				.Set("adButton", PopupButton(popup, "AdButton"))
				.Set("currencyButton", currency)
				.Set("closeButton", PopupButton(popup, "CloseButton"));

			var screen = EngineHost.CreatePrefab("UpgradeLevelScreen");
			screen.AddComponent<CanvasGroup>();
			var buy = PopupButton(screen, "CurrencyButton");
			WorkshopObject(buy.gameObject, "Price", typeof(Text));
			// The left panel is a child of the screen with its own component, whose coins and
			// price texts are set before the panel goes into leftPanel.
			var panel = WorkshopObject(screen, "LeftPanel");
			screen.AddComponent<UpgradeLevelScreen>()
				.Set("perkDescriptionText", WorkshopObject(screen, "Perk", typeof(Text)).GetComponent<Text>())
				.Set("nextSkinButton", PopupButton(screen, "NextButton"))
				.Set("previousSkinButton", PopupButton(screen, "PreviousButton"))
				.Set("adButton", PopupButton(screen, "AdButton"))
				.Set("currencyButton", buy)
				.Set("useButton", PopupButton(screen, "UseButton"))
				.Set("closeButton", PopupButton(screen, "CloseButton"))
				.Set("modelParent", WorkshopObject(screen, "Model").transform)
				.Set("leftPanel", panel.AddComponent<UpgradeLevelLeftPanel>()
					.Set("currencyText", WorkshopObject(panel, "Coins", typeof(Text)).GetComponent<Text>())
					.Set("priceText", WorkshopObject(panel, "Price", typeof(Text)).GetComponent<Text>()))
				.Set("character", WorkshopObject(screen, "Character").transform);

			// UpgradeWorkshop ties together the UI root, the Entities root, the four prefabs, the
			// progress bar and both configs.
			new GameObject("UpgradeWorkshop").AddComponent<UpgradeWorkshop>()
				.Set("uiRoot", uiRoot.GetComponent<RectTransform>())
				.Set("entitiesRoot", entitiesRoot.transform)
				.Set("levelScreenPrefab", screen)
				.Set("entityPrefab", entity)
				.Set("entityPopupPrefab", popup)
				.Set("bubblePrefab", bubble)
				.Set("upgradeLevelProgressBar", bar.GetComponent<UpgradeLevelProgressBar>())
				.Set("workshopConfig", LevelSkins())
				.Set("entitiesConfig", WorkshopEntities());
		}

		/// <summary>Skin levels 0 to 2 by experience, with prices, perks, a model and a material each.</summary>
		private static UpgradeWorkshopConfig LevelSkins()
		{
			var config = ScriptableObject.CreateInstance<UpgradeWorkshopConfig>();
			// Perks are indexed by level, so the Range below must not go past these three entries.
			// Level 0 has the base perk, level 1 a 1.5 cashbox multiplier and level 2 a 2 total
			// multiplier.
			var perks = new LevelSkinPerkConfig[]
			{
				ScriptableObject.CreateInstance<LevelSkinPerkConfig>(),
				ScriptableObject.CreateInstance<IncreaseCashboxPassiveIncomePerkConfig>().Set("currencyMultiplier", 1.5f),
				ScriptableObject.CreateInstance<IncreaseTotalPassiveIncomePerkConfig>().Set("currencyMultiplier", 2f)
			};
			// Level 2, for example, gives xp 200, currency 600 before unlock and 400 after, the
			// model LevelSkinModel2 and the character position (2, 0, 0); level 0 costs nothing
			// and needs no xp.
			config.levelSkins = Enumerable.Range(0, 3).Select(level =>
			{
				// The animation prefab is created first so that its UpgradeLevelSkinAnimation and
				// Animator can both be added to it below.
				var animation = EngineHost.CreatePrefab("LevelSkinAnimation" + level);
				return new UpgradeWorkshopConfig.LevelSkin
				{
					level = level,
					xp = level * 100,
					currencyAmount = new UpgradeWorkshopConfig.LevelSkin.CurrencyAmount { beforeUnlock = level * 300, afterUnlock = level * 200 },
					perkConfig = perks[level],
					materials = new List<UpgradeWorkshopConfig.LevelSkin.SkinMaterial>
					{
						new UpgradeWorkshopConfig.LevelSkin.SkinMaterial { material = new Material((Shader)null), texture = new Texture { name = "skin" + level } }
					},
					model = EngineHost.CreatePrefab("LevelSkinModel" + level),
					characterPosition = new Vector3(level, 0f, 0f),
					animationModel = animation.AddComponent<UpgradeLevelSkinAnimation>().Set("animator", animation.AddComponent<Animator>())
				};
			}).ToList();
			return config;
		}

		/// <summary>The toolbox, with a mesh for each of its levels 0 to 2 and their prices.</summary>
		private static UpgradeWorkshopEntitiesConfig WorkshopEntities()
		{
			var config = ScriptableObject.CreateInstance<UpgradeWorkshopEntitiesConfig>();
			config.entities = new List<UpgradeWorkshopEntitiesConfig.Entity>
			{
				new UpgradeWorkshopEntitiesConfig.Entity
				{
					// One entity, toolbox, with levels 0 to 2: xp 0, 50 and 100, prices 0, 100 and
					// 200, and meshes Toolbox0 to Toolbox2.
					id = "toolbox",
					icon = new Sprite { name = "toolbox" },
					levels = Enumerable.Range(0, 3).Select(level => new UpgradeWorkshopEntitiesConfig.Entity.Level
					{
						level = level, xp = level * 50, currencyAmount = level * 100, meshPrefab = EngineHost.CreatePrefab("Toolbox" + level)
					}).ToList()
				}
			};
			return config;
		}
	}
}
