/*
 * Builds the gift feature in code from three gift configs: coins, tools and welding. Each config
 * is paired with icon sprites named after its id, and tools and welding also get prefabs
 * registered under resource paths. The pairs go into one GiftsResources asset, which is handed
 * both to the GiftsInstaller appended to the given SceneContext and to the GiftsManager on the
 * gifts window. The window holds the coins bar, the prize anchor, the coin fly spawner, the gift
 * and reward objects and four buttons, all wired into GiftsManager through named-field Set calls.
 * Instruments is called before the installer reads s_instruments.
 */
using System.Collections.Generic;
using Installers;
using RaldeRa.Gifts;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The gifts: the gift configs, the gifts' resources and the gifts config as their asset files would hold
	/// them; the gift getters on the gifts installer; the gift window (inactive until shown) with its buttons,
	/// animators, coins bar and the fly spawner that flies the reward to that bar.
	/// </summary>
	public static partial class StartScene
	{
		/// <summary>
		/// Public so other code can use the same name the window's GameObject is given below.
		/// </summary>
		public const string GiftsWindow = "GiftsWindow";

		/// <summary>
		/// The installer and the window share one GiftsResources instance and the same three config
		/// objects, so the ids set here are what both sides see.
		/// </summary>
		private static void BuildGifts(SceneContext context)
		{
			Instruments();
			// A config's m_id seeds its sprite names and, when it has a model, its resource paths
			// and prefab names; for example "tools_hammer" gives the sprite "tools_hammer_icon"
			// and the path "Gifts/Models/tools_hammer".
			var coins = ScriptableObject.CreateInstance<CoinsGiftConfig>();
			coins.m_id = "coins_100";
			coins.m_value = 100;
			var tools = ScriptableObject.CreateInstance<ToolsConfig>();
			tools.m_id = "tools_hammer";
			var welding = ScriptableObject.CreateInstance<WeldingConfig>();
			welding.m_id = "welding_torch";

			// Local helper that builds one resources entry per config; withModel also fills both
			// prefab paths and registers a prefab under each, the UI one named with a "_ui"
			// suffix.
			GiftResourcesData Data(GiftConfig config, bool withModel)
			{
				var data = new GiftResourcesData
				{
					giftConfig = config,
					giftIconSprite = new Sprite { name = config.m_id + "_icon" },
					giftSmallIconSprite = new Sprite { name = config.m_id + "_small_icon" }
				};
				// Coins and the wheel gifts pass false and leave both model paths unset, so only
				// tools and welding get models.
				if (withModel)
				{
					data.itemModelPrefabPath = "Gifts/Models/" + config.m_id;
					data.itemModelForUIPrefabPath = "Gifts/Models/UI/" + config.m_id;
					EngineHost.RegisterResource(data.itemModelPrefabPath, EngineHost.CreatePrefab(config.m_id));
					EngineHost.RegisterResource(data.itemModelForUIPrefabPath, EngineHost.CreatePrefab(config.m_id + "_ui"));
				}
				return data;
			}
			// Four groups in a fixed order: coins alone, then tools and welding with models, then
			// the lootbox group as LootboxGifts builds it, then one model-less entry per wheel
			// gift; ConvertAll keeps the wheel gifts' order and count.
			var resources = ScriptableObject.CreateInstance<GiftsResources>().Set("m_GiftsResourcesGroups", new[]
			{
				new GiftsResourcesGroup { giftResourcesDatas = new[] { Data(coins, false) } },
				new GiftsResourcesGroup { giftResourcesDatas = new[] { Data(tools, true), Data(welding, true) } },
				LootboxGifts(),
				new GiftsResourcesGroup { giftResourcesDatas = System.Array.ConvertAll(WheelGifts(), gift => Data(gift, false)) }
			});

			// m_gifts lists only the three configs made here, not the lootbox or wheel gifts,
			// which have resources but no place in this list.
			var giftsConfig = ScriptableObject.CreateInstance<GiftsConfig>();
			giftsConfig.Enabled = true;
			giftsConfig.m_gifts = new List<GiftConfig> { coins, tools, welding };
			// Level 2 gives at most one free gift; level 5's entry is not free and leaves
			// max_gifts_count at its default.
			giftsConfig.postLevelsGifts = new List<PostLevelGifts>
			{
				new PostLevelGifts { level_number = 2, max_gifts_count = 1, is_free = true },
				new PostLevelGifts { level_number = 5, is_free = false }
			};
			giftsConfig.giftOpenCount = 3;
			giftsConfig.giftShowInRandomLevels = new ShowGiftParamsInRandomLevels { show_gift_after_levels_count = 3, skip_gift_after_levels_count = 2 };

			var getters = new GameObject("Gifts");
			getters.AddComponent<DefaultGetGift>();
			getters.AddComponent<GetCoinsGift>();
			getters.AddComponent<GetToolsGift>();
			getters.AddComponent<GetWeldingGift>();
			// Set returns the component itself, so the installer variable is the configured
			// GiftsInstaller, holding the same resources object the window's manager gets below.
			var installer = getters.AddComponent<GiftsInstaller>().Set("m_GiftsResources", resources).Set("m_ModuleInstruments", s_instruments);
			// Copies the existing installers into a new list and appends this one, so earlier
			// installers keep their order and the gifts installer comes last.
			context.Installers = new List<MonoInstaller>(context.Installers) { installer };

			var window = new GameObject(GiftsWindow);
			window.SetActive(false);
			var canvas = window.AddComponent<Canvas>();

			// The coins icon serves as the panel's icon image and, through its transform, as the
			// fly spawner's target, so the flown coins end on this icon.
			var coinsBar = Child(window, "CoinsBar");
			var coinsIcon = Child(coinsBar, "Icon");
			coinsIcon.AddComponent<RectTransform>();
			var coinsCounter = Child(coinsBar, "Counter").AddComponent<Text>();
			// The panel gets one counter Text, the format "0" and an update duration of 0.5 s,
			// plus an Animator and a ParticleSystem on the bar itself.
			var coinsPanel = coinsBar.AddComponent<CoinsPanelView>()
				.Set("m_coinsBarAnim", coinsBar.AddComponent<Animator>())
				.Set("increaseFX", coinsBar.AddComponent<ParticleSystem>())
				.Set("m_IconImage", coinsIcon.AddComponent<Image>())
				.Set("m_coinsCounters", new List<Text> { coinsCounter })
				.Set("format", "0")
				.Set("updateDuration", 0.5f);

			// Prize is both the manager's prize transform and the start transform of the flying
			// coins, so the coins take off where the prize is shown.
			var prize = Child(window, "Prize");
			prize.AddComponent<RectTransform>();
			var spawner = CoinsFlySpawner(Child(window, "FlyItemsSpawner"), canvas, coinsIcon.transform);

			var gift = Child(window, "Gift");
			// Reward carries the reward Animator and the UI3DObject; its child Target is the 3D
			// object's target transform.
			var rewardModel = Child(window, "Reward");
			var rewardTarget = Child(rewardModel, "Target");
			// Local helper for the window buttons: each gets its own Animator before its Button,
			// and the manager reads that Animator back with GetComponent.
			Button WindowButton(string name)
			{
				var button = Child(window, name);
				button.AddComponent<Animator>();
				return button.AddComponent<Button>();
			}
			Button open = WindowButton("OpenButton"), openAgain = WindowButton("OpenAgainButton"), openFree = WindowButton("OpenFreeButton"), close = WindowButton("CloseButton");

			// The gift's open clip raises the reward, then the end, on the gift's event listener.
			var giftAnimator = gift.AddComponent<Animator>();
			// The events sit at a third of the clip and at its very end (0.5 and 1.5 of 1.5 s), so
			// the reward shows a full second before the open completes.
			giftAnimator.StateClips[Constant.AnimatorProperties.IsOpenGift] = new AnimationClip
			{
				name = "OpenGift",
				length = 1.5f,
				events = new[]
				{
					new AnimationEvent { time = 0.5f, functionName = nameof(GiftAnimatorEventListener.OnAnimationEvent), stringParameter = Constant.AnimatorEvents.OnShowReward },
					new AnimationEvent { time = 1.5f, functionName = nameof(GiftAnimatorEventListener.OnAnimationEvent), stringParameter = Constant.AnimatorEvents.OnOpenComplete }
				}
			};
			// m_GiftsConfig and m_GiftsResources are the same objects the installer uses. The
			// prize scale curve overshoots to 1.2 at 0.3 and settles at 1 by 0.5. The close button
			// waits 2 s and the window hides after 0.5 s.
			window.AddComponent<GiftsManager>()
				.Set("m_HideWindowDelay", 0.5f)
				.Set("m_GiftAnimator", giftAnimator)
				.Set("m_GiftAnimatorEventListener", gift.AddComponent<GiftAnimatorEventListener>())
				.Set("m_GiftRewardAnimator", rewardModel.AddComponent<Animator>())
				.Set("m_GiftReward3DObject", rewardModel.AddComponent<UI3DObject>().Set("m_TargetObject", rewardTarget.transform)
					.Set("lightCaseConfig", new LightCaseConfig { appearAnimationDuration = 0.3f, appearAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)) }))
				.Set("m_OpenGiftParticleSystem", gift.AddComponent<ParticleSystem>())
				.Set("m_PrizeTransform", prize.transform)
				.Set("m_PrizeScaleCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1.2f), new Keyframe(0.5f, 1f)))
				.Set("m_audioGiftStart", "ButtonClick")
				.Set("m_audioGiftOpen", "ButtonClick")
				.Set("m_OpenButton", open)
				.Set("m_OpenButtonAnimator", open.GetComponent<Animator>())
				.Set("m_OpenAgainButton", openAgain)
				.Set("m_OpenAgainButtonAnimator", openAgain.GetComponent<Animator>())
				.Set("m_OpenFreeButton", openFree)
				.Set("m_OpenFreeButtonAnimator", openFree.GetComponent<Animator>())
				.Set("m_OpenFreeButtonText", Child(openFree.gameObject, "Text").AddComponent<Text>())
				.Set("m_CloseBtnShowDelay", 2f)
				.Set("m_CloseButton", close)
				.Set("m_CloseButtonAnimator", close.GetComponent<Animator>())
				.Set("m_CoinsPanel", coinsPanel)
				.Set("m_FlyItemsSpawner", spawner)
				.Set("m_FlyItemsSpawnerStartRectTransform", prize.transform)
				.Set("m_GiftsConfig", giftsConfig)
				.Set("m_GiftsResources", resources);
		}

		/// <summary>The coins' fly spawner as its prefab holds it: five coins fly from its start to the target.</summary>
		private static FlyItemsSpawner CoinsFlySpawner(GameObject holder, Canvas canvas, Transform target)
		{
			// The prefab gets its RectTransform and Image before FlyItemToUI, and that FlyItemToUI
			// is the spawner's item.
			var flyItem = EngineHost.CreatePrefab("CoinFlyItem");
			flyItem.AddComponent<RectTransform>();
			flyItem.AddComponent<Image>();
			// Items start from a position and finish on the given UI element. Five items spawn up
			// to 30 units apart, appear over 0.2 s, and take delays of 0 to 0.2 s and durations of
			// 0.5 to 0.8 s, reading the Vector2 values as ranges.
			return holder.AddComponent<FlyItemsSpawner>()
				.Set("m_FlyItemPrefab", flyItem.AddComponent<FlyItemToUI>())
				.Set("m_Canvas", canvas)
				.Set("m_EFlyItemStartPositionType", EFlyItemStartPositionType.Position)
				.Set("m_EFlyItemFinishPositionType", EFlyItemFinishPositionType.UIElement)
				.Set("m_UITargetElement", target)
				.Set("m_SpawnMaxOffset", 30f)
				.Set("m_SpawnItemsCount", 5)
				.Set("m_Scale", Vector3.one)
				.Set("m_AppearanceDelay", 0f)
				.Set("m_AppearanceDuration", 0.2f)
				.Set("m_FlyDelay", new Vector2(0f, 0.2f))
				.Set("m_FlyDuration", new Vector2(0.5f, 0.8f))
				.Set("m_FlyOffsetPositions", new Vector4(100f, 100f, 50f, 150f));
		}
	}
}
