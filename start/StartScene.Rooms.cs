using System.Collections.Generic;
using System.Linq;
using Modules.Drifting.Meta.Controller;
using Modules.Rooms.Scripts.Cameras;
using Modules.Rooms.Scripts.Configs;
using Modules.Rooms.Scripts.Configs.Gifts;
using Modules.Rooms.Scripts.UI;
using Modules.Rooms.Scripts.View;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The rooms: their loader and installer in the start scene; the rooms scene, "Rooms", with the rooms
	/// module, the rooms view and its camera, the upgrade button and the meta interface; the rooms config,
	/// the decor configs and their gifts; the rooms' and the decor's Addressable prefabs.
	/// </summary>
	/// <remarks>
	/// Room 0 is upgraded for coins: its decor spot is bought for 100. Room 1 is upgraded through a
	/// rewarded video, and placing all its decor while it is locked gives 10 reputation.
	/// </remarks>
	public static partial class StartScene
	{
		public const string RoomsScene = "Rooms";

		private static readonly (string decor, int price, bool isReward)[] RoomsSetup =
		{
			("decor_sofa", 100, false),
			("decor_lamp", 0, true)
		};

		/// <summary>The decor gifts, one per room's decor, as their asset files hold them.</summary>
		public static List<RoomItemGiftConfig> DecorGifts { get; private set; }

		private static RoomsConfig s_roomsConfig;

		private static Loading RoomsLoader(SceneContext context, GameObject loaders)
		{
			var decorConfigs = RoomsSetup.Select(room => DecorConfig(room.decor)).ToList();
			DecorGifts = decorConfigs.Select(config =>
			{
				var gift = ScriptableObject.CreateInstance<RoomItemGiftConfig>()
					.Set("m_roomItemConfig", config)
					.Set("m_multipleScale", 1f);
				gift.m_id = "gift_" + config.ID;
				return gift;
			}).ToList();
			// The decor gifts join the gifts' resources with their icons; the wheel gives the first room's.
			JoinGiftsResources(new GiftsResourcesGroup { giftResourcesDatas = DecorGifts.Select(gift => new GiftResourcesData { giftConfig = gift, giftIconSprite = new Sprite { name = gift.m_id + "_icon" } }).ToArray() });

			var rooms = new List<RoomsConfig.RoomItem>();
			for (int i = 0; i < RoomsSetup.Length; i++)
			{
				string address = "Rooms/Room" + i;
				EngineHost.RegisterResource(address, RoomPrefab(i, decorConfigs[i]));
				rooms.Add(new RoomsConfig.RoomItem()
					.Set("m_asset", new AssetReferenceGameObject(address))
					.Set("m_upgrades", new List<RoomsConfig.RoomUpgradeInfo>
					{
						new RoomsConfig.RoomUpgradeInfo().Set("m_cost", RoomsSetup[i].price).Set("m_byVideo", RoomsSetup[i].isReward)
					}));
			}
			s_roomsConfig = ScriptableObject.CreateInstance<RoomsConfig>()
				.Set("m_rooms", rooms)
				.Set("m_roomInfos", decorConfigs.Select((config, i) => new RoomsConfig.RoomItemInfo { RoomIndex = i, ReputationItemConfigs = new List<RoomItemConfig> { config } }).ToList());

			EngineHost.RegisterScene(RoomsScene, BuildRooms);
			context.Installers = context.Installers.Append(new GameObject("RoomsInstaller").AddComponent<RoomsInstaller>());
			return loaders.AddComponent<LoadingRooms>()
				.Set("m_name", RoomsScene)
				.Set("m_scenes", new List<SceneLoadingSettings> { new SceneLoadingSettings { m_name = RoomsScene, m_mode = LoadSceneMode.Additive } });
		}

		private static RoomItemConfig DecorConfig(string id)
		{
			string address = "Rooms/Decor/" + id;
			EngineHost.RegisterResource(address, EngineHost.CreatePrefab(id));
			return ScriptableObject.CreateInstance<RoomItemConfig>()
				.Set("m_id", id)
				.Set("m_reputationPoints", 5)
				.Set("m_asset", new AssetReferenceGameObject(address));
		}

		/// <summary>
		/// A room: its locked and unlocked looks, the look an upgrade replaces and the one it shows, and
		/// one decor spot. Its upgrade data has an entry for every room index.
		/// </summary>
		private static GameObject RoomPrefab(int index, RoomItemConfig decor)
		{
			var prefab = EngineHost.CreatePrefab("Room" + index);
			GameObject locked = Child(prefab, "Lock"), unlocked = Child(prefab, "Unlock");
			GameObject before = Child(prefab, "BeforeUpgrade"), after = Child(prefab, "AfterUpgrade");
			after.SetActive(false);
			Child(prefab, "DecorPoint").AddComponent<RoomItemPoint>()
				.Set("m_configItem", decor)
				.Set("m_action", RoomItemPoint.ActionType.BuyMoney)
				.Set("m_price", RoomsSetup[index].price)
				.Set("appearSound", "decor_appear");
			prefab.AddComponent<Room>()
				.Set("m_lockRoom", locked)
				.Set("m_unlockRoom", unlocked)
				.Set("m_upgradeData", RoomsSetup.Select(room => new RoomUpgradeData()
					.Set("m_objectsForDisable", new List<GameObject> { before })
					.Set("m_objectsForEnable", new List<GameObject> { after })
					.Set("m_objectsForChange", new List<RoomUpgradeData.ChangeData>())
					.Set("m_reputationToUnlock", 5)
					.Set("m_isReward", room.isReward)
					.Set("m_reputationReward", 10)).ToList())
				.Set("m_roomMusic", "Room")
				.Set("m_upgradeDelay", 1f);
			return prefab;
		}

		private static void BuildRooms()
		{
			ModuleSceneContext();

			var module = new GameObject("RoomsModule");
			var root = Child(module, "Root");
			var camera = Child(module, "RoomCamera").AddComponent<Camera>();
			var ui = Child(module, "RoomsUI");
			var registrar = module.AddComponent<ModuleRegistrar>()
				.Set("m_name", RoomsScene)
				.Set("m_camera", camera)
				.Set("m_environment", camera.gameObject)
				.Set("m_ui", ui);

			var linear = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			var cameraRoom = camera.gameObject.AddComponent<CameraRoom>();
			cameraRoom.m_camera = camera;
			cameraRoom.Set("m_DeltaFOV", 10f).Set("m_timeZoomIn", 0.5f).Set("m_timeZoomWait", 0.5f).Set("m_timeZoomOut", 0.5f).Set("m_curve", linear)
				.Set("m_DeltaFOVBounce", 2f).Set("m_timeBounce", 0.3f).Set("m_curveBounce", linear);

			var roomsView = module.AddComponent<RoomsView>();
			var button = Child(ui, "UpgradeButton");
			var upgradeButton = button.AddComponent<UpgradeButton>()
				.Set("m_priceRoot", Child(button, "Price"))
				.Set("m_freeRoot", Child(button, "Free"))
				.Set("m_lockRoot", Child(button, "Lock"))
				.Set("m_arrow", Child(button, "Arrow"))
				.Set("m_price", Child(button, "PriceText").AddComponent<TextMeshProUGUI>())
				.Set("m_button", button.AddComponent<Button>())
				.Set("m_coinsRoomView", Child(ui, "Coins").AddComponent<CoinsRoomView>());
			button.GetComponent<Button>().onClick.AddListener(upgradeButton.UpgradeRoom);
			var roomsUi = ui.AddComponent<RoomsUi>()
				.Set("m_roomsView", roomsView)
				.Set("m_upgradeButton", upgradeButton);
			roomsView
				.Set("m_roomCamera", cameraRoom)
				.Set("m_roomsUi", roomsUi)
				.Set("m_moduleRegistrar", registrar)
				.Set("m_roomsConfig", s_roomsConfig)
				.Set("m_root", root);

			var upgradeObject = Child(ui, "RoomUpgrade");
			upgradeObject.SetActive(false);
			ui.AddComponent<MetaUi>()
				.Set("m_roomUpgradeObject", upgradeObject.AddComponent<RoomUpgradeObject>().Set("m_animator", upgradeObject.AddComponent<Animator>()))
				.Set("m_flyingMoney", Child(ui, "FlyingMoney"))
				.Set("m_flyMoneyHintText", Child(ui, "FlyMoneyHint"));
		}
	}
}
