using System.Collections.Generic;
using System.Linq;
using Model.Item.Workshop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	public static partial class StartScene
	{
		public const string FortuneWheelScene = "FortuneWheel";

		/// <summary>Plain wheels of eight sectors for a few levels: free ones on levels 3 and 6, a paid one on level 10.</summary>
		public static WheelGiftConfig WheelGiftConfig { get; private set; }

		/// <summary>
		/// The wheel's gifts, as the gifts' resources hold them: coins, a tool for the skin sector, the workshop's
		/// character and customization and an instrument (the bomb's golden screwdriver); its decor sector is the
		/// first room's decor gift.
		/// </summary>
		private static GiftConfig[] WheelGifts() => new GiftConfig[]
		{
			Coins("wheel_coins_50", 50), Coins("wheel_coins_100", 100), Coins("wheel_coins_200", 200),
			ScriptableObject.CreateInstance<ToolsConfig>().Set("m_id", "wheel_tools"),
			ScriptableObject.CreateInstance<CharacterGiftConfig>().Set("m_id", "character_robot")
				.Set("characterItem", new CharacterItem { Id = "character_robot", m_incomeValue = 6, m_incomePeriod = 2, characterRare = CharacterItem.ECharacterRare.rare }),
			ScriptableObject.CreateInstance<CustomizationGiftConfig>().Set("m_id", "customization_lamp")
				.Set("customizationItem", new CustomizationItem { Id = "customization_lamp" }),
			s_instruments.GetItemById(GoldenScrewdriverId)
		};

		private static GiftConfig Coins(string id, double value) =>
			ScriptableObject.CreateInstance<CoinsGiftConfig>().Set("m_id", id).Set("m_value", value);

		/// <summary>
		/// The wheel's loader, which loads the wheel's scene; the scene holds the FortuneWheelManager (hidden
		/// until a level's end opens it) with its sector templates, config and progress bar.
		/// </summary>
		private static Loading FortuneWheel(GameObject loaders)
		{
			string[] gifts = { "wheel_coins_50", "wheel_coins_100", "wheel_tools", "character_robot", "wheel_coins_200", "customization_lamp", "gift_decor_sofa", GoldenScrewdriverId };
			WheelGiftConfig = ScriptableObject.CreateInstance<WheelGiftConfig>();
			WheelGiftConfig.enabled = true;
			WheelGiftConfig.m_openWheelLevel = 3;
			WheelGiftConfig.m_maxTurnWheelCountFree = 1;
			WheelGiftConfig.m_maxTurnWheelCount = 3;
			WheelGiftConfig.showIntervalInRandomLevels = 5;
			WheelGiftConfig.alternativeGiftsForDuplicates = new[] { "wheel_coins_100" };
			WheelGiftConfig.postLevelsWheels = new List<WheelGiftConfig.PostLevelWheels>
			{
				new WheelGiftConfig.PostLevelWheels { level_number = 3, is_free = true, gifts = gifts },
				new WheelGiftConfig.PostLevelWheels { level_number = 6, is_free = true, max_spin_count = 2, gifts = gifts },
				new WheelGiftConfig.PostLevelWheels { level_number = 10, is_free = false, gifts = gifts }
			};
			// The backend's token prices of the paid wheel's spins (paid in coins), as the server serves them.
			raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices = new decimal[] { 300, 500 };
			raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMaximumTokenPrices = new decimal[] { 500, 800 };
			EngineHost.RegisterScene(FortuneWheelScene, BuildFortuneWheelScene);

			return loaders.AddComponent<LoadingFortuneWheel>()
				.Set("m_name", FortuneWheelScene)
				.Set("m_scenes", new List<SceneLoadingSettings>
				{
					new SceneLoadingSettings { m_name = FortuneWheelScene, m_mode = LoadSceneMode.Additive }
				});
		}

		/// <summary>The wheel's scene: its context builds on the start scene's container.</summary>
		private static void BuildFortuneWheelScene()
		{
			ModuleSceneContext();

			var wheel = new GameObject("FortuneWheel");
			wheel.SetActive(false);
			WheelOn(wheel);

			var bar = new GameObject("WheelProgressBar");
			bar.AddComponent<WheelProgressBar>()
				.Set("m_config", WheelGiftConfig)
				.Set("m_check", Child<Image>(bar, "Check"))
				.Set("m_progress", Child<Image>(bar, "Progress"))
				.Set("m_disabled", Child<Image>(bar, "Disabled"))
				.Set("m_progressPercent", Child<Text>(bar, "Percent"));
		}

		/// <summary>
		/// The wheel on its object: its circle, turn and close buttons, reward view and coins' fly spawner, and the
		/// FortuneWheelManager with the wheel config's sector templates.
		/// </summary>
		private static FortuneWheelManager WheelOn(GameObject wheel)
		{
			var circle = Child(wheel, "Circle");
			var turnButton = Child<Button>(wheel, "TurnButton");
			var closeButton = Child<Button>(wheel, "CloseButton");
			var adIcon = Child(turnButton.gameObject, "AdIcon");
			var reward = Child(wheel, "Reward");
			var reward3D = Child(reward, "Reward3D");
			var rewardTarget = Child(reward3D, "Target");
			var coinsTarget = Child(wheel, "CoinsTarget");
			coinsTarget.AddComponent<RectTransform>();
			var flyItem = EngineHost.CreatePrefab("WheelFlyItem");
			flyItem.AddComponent<RectTransform>();
			flyItem.AddComponent<Image>();
			// The wheel's reward opens with its clip; its hide clip ends by hiding the wheel.
			var animator = wheel.AddComponent<Animator>();
			animator.StateClips["OpenReward"] = new AnimationClip { name = "OpenReward", length = 1f };
			animator.StateClips["CloseReward"] = new AnimationClip { name = "CloseReward", length = 0.5f, events = new[] { new AnimationEvent { time = 0.5f, functionName = "OnAnimationHideFinished" } } };
			var manager = wheel.AddComponent<FortuneWheelManager>()
				.Set("m_MainAnimator", animator)
				.Set("m_CloseButton", closeButton)
				.Set("m_CloseButtonAnimator", closeButton.gameObject.AddComponent<Animator>())
				.Set("m_CloseButtonAppearanceDelay", 2f)
				.Set("TurnButton", turnButton)
				.Set("m_spinButtonText", Child<Text>(turnButton.gameObject, "Label"))
				.Set("TurnButtonAnimator", turnButton.gameObject.AddComponent<Animator>())
				.Set("TurnButtonAdIcon", adIcon)
				.Set("Circle", circle)
				.Set("m_wheelConfigs", new List<WheelGiftConfig> { WheelGiftConfig })
				.Set("m_templates", new List<FortuneWheelManager.Templates> { WheelTemplates(8) })
				.Set("m_fullCircles", 3)
				.Set("m_maxLerpRotationTime", 4f)
				.Set("m_Camera3DTransform", Child(wheel, "Camera3D").transform)
				.Set("m_RewardUI3DObject", reward3D.AddComponent<UI3DObject>().Set("m_TargetObject", rewardTarget.transform)
					.Set("lightCaseConfig", new LightCaseConfig { appearAnimationDuration = 0.3f, appearAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)) }))
				.Set("m_RewardAnimator", reward.AddComponent<Animator>())
				.Set("m_RewardOpenParticleSystem", Child<ParticleSystem>(reward, "OpenFX"))
				.Set("m_FlyItemsSpawner", Child<FlyItemsSpawner>(wheel, "FlyItems")
					.Set("m_FlyItemPrefab", flyItem.AddComponent<FlyItemToUI>())
					.Set("m_Canvas", wheel.AddComponent<Canvas>())
					.Set("m_EFlyItemStartPositionType", EFlyItemStartPositionType.Position)
					.Set("m_EFlyItemFinishPositionType", EFlyItemFinishPositionType.UIElement)
					.Set("m_UITargetElement", coinsTarget.transform)
					.Set("m_SpawnMaxOffset", 30f)
					.Set("m_SpawnItemsCount", 5)
					.Set("m_Scale", Vector3.one)
					.Set("m_AppearanceDuration", 0.2f)
					.Set("m_FlyDelay", new Vector2(0f, 0.2f))
					.Set("m_FlyDuration", new Vector2(0.5f, 0.8f))
					.Set("m_FlyOffsetPositions", new Vector4(100f, 100f, 50f, 150f)))
				.Set("m_pointer", Child(wheel, "Pointer").transform)
				.Set("m_pointerMoveTime", 0.2f)
				.Set("m_pointerMoveAngle", 20f)
				.Set("m_showGiftDelay", 1f);
			turnButton.onClick.AddListener(manager.TurnWheel);
			closeButton.onClick.AddListener(manager.OnHideButtonClicked);
			return manager;
		}

		private static FortuneWheelManager.Templates WheelTemplates(int itemsCount) => new FortuneWheelManager.Templates
		{
			itemsCount = itemsCount,
			defaultTemplate = WheelItemPrefab<SkinItem, DefaultGetGift>("SkinItem"),
			coinsTemplate = WheelItemPrefab<CoinsItem, GetCoinsGift>("CoinsItem"),
			characterTemplate = WheelItemPrefab<CharacterWheelItem, GetCharacterGift>("CharacterItem"),
			customizationTemplate = WheelItemPrefab<CustomizationWheelItem, GetCustomizationGift>("CustomizationItem"),
			instrumentTemplate = WheelItemPrefab<InstrumentWheelItem, DefaultGetGift>("InstrumentItem")
		};

		/// <summary>A sector's prefab: its background and check images, two colour schemas, its gift getter and its views.</summary>
		private static TItem WheelItemPrefab<TItem, TGetGift>(string name) where TItem : WheelItem where TGetGift : GetGift
		{
			var prefab = EngineHost.CreatePrefab(name);
			prefab.AddComponent<Animator>();
			var item = prefab.AddComponent<TItem>()
				.Set("m_getGift", prefab.AddComponent<TGetGift>())
				.Set("m_backgroundImage", Child<Image>(prefab, "Background"))
				.Set("m_checkImage", Child<Image>(prefab, "CheckImage"))
				.Set("m_colors", new List<WheelItem.ColorSchema>
				{
					new WheelItem.ColorSchema { background = new Color(1f, 0.8f, 0.2f), check = Color.white },
					new WheelItem.ColorSchema { background = new Color(0.3f, 0.6f, 1f), check = Color.white }
				})
				.Set("m_image", Child<Image>(prefab, "Icon"))
				.Set("m_explodeEffect", Child<ParticleSystem>(prefab, "ExplodeFX"))
				.Set("m_shineEffect", Child<ParticleSystem>(prefab, "ShineFX"))
				.Set("m_delayBetweenEffects", 0.3f)
				.Set("m_check", Child(prefab, "Check").transform);
			if (item is CoinsItem)
				item.Set("m_amount", Child<Text>(prefab, "Amount"));
			return item;
		}
	}
}
