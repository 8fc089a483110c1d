using System.Collections.Generic;
using System.Linq;
using Installers;
using MetaAlbum.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The album: its installers and config installer in the start scene, its loader among the loading
	/// controller's loaders, and its scene, "Album": the album module (registrar and 3D album view, with the
	/// camera rig hidden until the module shows) and the album screen (tabs, pages of cells, paginator,
	/// unlock and back buttons, scrolling background), hidden until the module shows.
	/// </summary>
	public static partial class StartScene
	{
		public const string AlbumScene = "Album";

		/// <summary>Pages a tab can show, cells a page holds and cells across a page.</summary>
		public const int AlbumPages = 3, AlbumPageCells = 4, AlbumCellsAcross = 2;

		private static AlbumConfig s_albumConfig;

		private static void BuildAlbum(SceneContext context)
		{
			s_albumConfig = AlbumConfigAsset();
			var installers = new GameObject("AlbumInstallers");
			context.Installers = context.Installers
				.Append(installers.AddComponent<AlbumInstaller>())
				.Append(installers.AddComponent<AlbumUiInstaller>());
			var configsInstaller = ScriptableObject.CreateInstance<ConfigsInstaller>();
			configsInstaller.m_otherConfigs = new ScriptableObject[] { s_albumConfig };
			context.ScriptableObjectInstallers = context.ScriptableObjectInstallers.Append(configsInstaller);

			var loader = new GameObject("LoadingAlbum").AddComponent<LoadingAlbum>()
				.Set("m_name", AlbumScene)
				.Set("m_scenes", new List<SceneLoadingSettings>
				{
					new SceneLoadingSettings { m_name = AlbumScene, m_mode = LoadSceneMode.Additive }
				});
			SerializedField<List<Loading>>(GameObject.Find("LoadingController").GetComponent<LoadingController>(), "m_loaders").Add(loader);

			// The gifts' resources hold the album items' icons and models.
			JoinGiftsResources(new GiftsResourcesGroup
			{
				giftResourcesDatas = s_albumConfig.AlbumItemsDatas.SelectMany(tab => tab.AlbumItems).Select(item =>
				{
					string id = item.giftConfig.m_id;
					EngineHost.RegisterResource("Album/Models/" + id, EngineHost.CreatePrefab(id + "Model"));
					return new GiftResourcesData
					{
						giftConfig = item.giftConfig,
						giftIconSprite = new Sprite { name = id + "_icon" },
						giftSmallIconSprite = new Sprite { name = id + "_small_icon" },
						itemModelPrefabPath = "Album/Models/" + id
					};
				}).ToArray()
			});
			EngineHost.RegisterScene(AlbumScene, BuildAlbumScene);
		}

		/// <summary>A group of gifts joins the gifts' resources, as the gifts of a part that comes later do.</summary>
		private static void JoinGiftsResources(GiftsResourcesGroup group)
		{
			var resources = SerializedField<GiftsResources>(GameObject.Find("Gifts").GetComponent<GiftsInstaller>(), "m_GiftsResources");
			resources.Set("m_GiftsResourcesGroups", resources.GiftsResourcesGroups.Append(group).ToArray());
		}

		private static T SerializedField<T>(object target, string field) =>
			(T)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);

		/// <summary>
		/// Two tabs: tools (four to unlock at random over two pages, two sold) and welding (two to unlock
		/// at random, one that is only selected), each with its price.
		/// </summary>
		private static AlbumConfig AlbumConfigAsset()
		{
			AlbumConfig.AlbumItem Item<T>(string id, AlbumConfig.EAlbumItemType type, int group, int order) where T : GiftConfig
			{
				var gift = ScriptableObject.CreateInstance<T>();
				gift.m_id = id;
				gift.name = id;
				return new AlbumConfig.AlbumItem
				{
					giftConfig = gift, eAlbumItemType = type, group = group, order = order, prefab = EngineHost.CreatePrefab(id + "Preview")
				};
			}

			var config = ScriptableObject.CreateInstance<AlbumConfig>();
			config.AlbumItemsDatas = new[]
			{
				new AlbumConfig.AlbumItemsData
				{
					tabName = "Tools",
					tabSprite = new Sprite { name = "ToolsTab" },
					softMoneyCount = 100,
					AlbumItems = new[]
					{
						Item<ToolsConfig>("knife_blue", AlbumConfig.EAlbumItemType.unlockRandom, 0, 1),
						Item<ToolsConfig>("knife_red", AlbumConfig.EAlbumItemType.unlockRandom, 0, 0),
						Item<ToolsConfig>("knife_gold", AlbumConfig.EAlbumItemType.unlockRandom, 1, 0),
						Item<ToolsConfig>("knife_green", AlbumConfig.EAlbumItemType.unlockRandom, 0, 2),
						Item<ToolsConfig>("knife_black", AlbumConfig.EAlbumItemType.selectOrBuy, 0, 0),
						Item<ToolsConfig>("knife_white", AlbumConfig.EAlbumItemType.selectOrBuy, 0, 1)
					}
				},
				new AlbumConfig.AlbumItemsData
				{
					tabName = "Welding",
					tabSprite = new Sprite { name = "WeldingTab" },
					softMoneyCount = 200,
					AlbumItems = new[]
					{
						Item<WeldingConfig>("board_green", AlbumConfig.EAlbumItemType.unlockRandom, 0, 0),
						Item<WeldingConfig>("board_blue", AlbumConfig.EAlbumItemType.unlockRandom, 0, 1),
						Item<WeldingConfig>("board_gold", AlbumConfig.EAlbumItemType.selectOnly, 0, 0)
					}
				}
			};
			return config;
		}

		private static void BuildAlbumScene()
		{
			// The album's tools are the bomb's: its context builds on the bomb scene's, which binds their controller.
			ModuleSceneContext(BombScene);

			var album = new GameObject("Album");
			GameObject environment = AlbumObject(album, "AlbumEnvironment");
			var camera = AlbumObject(environment, "AlbumCamera").AddComponent<Camera>();
			GameObject p1 = AlbumObject(environment, "CameraStart");
			GameObject p2 = AlbumObject(environment, "CameraEnd");
			p2.transform.position = new Vector3(10f, 0f, 0f);
			camera.gameObject.AddComponent<AlbumInputController>()
				.Set("m_cameraTarget", camera.transform)
				.Set("m_inputSpeed", 10f)
				.Set("m_p1", p1.transform)
				.Set("m_p2", p2.transform)
				.Set("m_sensitivity", 0.002f);
			GameObject board = AlbumObject(environment, "BoardAnchor");
			GameObject knife = AlbumObject(environment, "KnifeAnchor");
			environment.SetActive(false);

			GameObject ui = AlbumUI(camera);
			ui.transform.SetParent(album.transform);
			ui.SetActive(false);

			var registrar = album.AddComponent<ModuleRegistrar>()
				.Set("m_name", AlbumScene)
				.Set("m_camera", camera)
				.Set("m_environment", environment)
				.Set("m_ui", ui);
			var view = album.AddComponent<AlbumView>()
				.Set("m_BoardAnchorTransform", board.transform)
				.Set("m_KnifeAnchorTransform", knife.transform)
				.Set("m_moduleRegistrar", registrar);
			ui.GetComponent<AlbumUIManager>().Set("m_albumView", view);
		}

		private static GameObject AlbumUI(Camera camera)
		{
			var ui = new GameObject("AlbumUI");
			var manager = ui.AddComponent<AlbumUIManager>();

			AlbumObject(ui, "Background", typeof(RawImage)).AddComponent<BackgroundHelper>()
				.Set("speed", 0.1f)
				.Set("m_Camera", camera);

			GameObject tabs = AlbumObject(ui, "Tabs", typeof(HorizontalLayoutGroup));
			foreach (int i in Enumerable.Range(0, 2))
			{
				GameObject tab = AlbumObject(tabs, "Tab" + i, typeof(Button));
				GameObject noActive = AlbumObject(tab, "NoActive", typeof(Image));
				GameObject active = AlbumObject(tab, "Active", typeof(Image));
				tab.AddComponent<TabUIController>()
					.Set("m_NoactiveGroupRectTransform", noActive.transform)
					.Set("_noActiveImage", noActive.GetComponent<Image>())
					.Set("m_ActiveGroupRectTransform", active.transform)
					.Set("_activeImage", active.GetComponent<Image>())
					.Set("m_ActiveGroupButton", tab.GetComponent<Button>());
			}

			GameObject pagesView = AlbumObject(ui, "PagesScroll", typeof(ScrollRect));
			GameObject pages = AlbumObject(pagesView, "Pages", typeof(GridLayoutGroup));
			foreach (int p in Enumerable.Range(0, AlbumPages))
			{
				GameObject page = AlbumObject(pages, "Page" + p, typeof(GridLayoutGroup));
				((RectTransform)page.transform).sizeDelta = new Vector2(500f, 700f);
				page.AddComponent<GridLayoutCellsScaler>()
					.Set("m_GridLayout", page.GetComponent<GridLayoutGroup>())
					.Set("m_CellsCount", AlbumCellsAcross)
					.Set("m_SpacingMin", new Vector2(20f, 20f));
				foreach (int c in Enumerable.Range(0, AlbumPageCells))
					AlbumCell(page, "Cell" + c);
			}

			GameObject paginator = AlbumObject(ui, "Paginator");
			GameObject paginatorButtons = AlbumObject(paginator, "Buttons", typeof(HorizontalLayoutGroup));
			foreach (int p in Enumerable.Range(0, AlbumPages))
			{
				GameObject button = AlbumObject(paginatorButtons, "PageButton" + p, typeof(Button));
				button.AddComponent<PaginatorButtonUIController>().Set("m_Button", button.GetComponent<Button>());
			}
			var paginatorWidget = paginator.AddComponent<PaginatorUIWidget>()
				.Set("m_ButtonsLayoutGroup", paginatorButtons.GetComponent<HorizontalLayoutGroup>());

			GameObject unlock = AlbumObject(ui, "UnlockButton", typeof(Button), typeof(Animator));
			unlock.AddComponent<RandomDelayTriggerAnimator>()
				.Set("m_Animator", unlock.GetComponent<Animator>())
				.Set("m_TriggerName", "Shake")
				.Set("m_RandomDelayRange", new Vector2(2f, 5f));
			GameObject adLayout = AlbumObject(unlock, "AdLayout");
			GameObject currencyLayout = AlbumObject(unlock, "CurrencyLayout");

			manager
				.Set("m_AlbumConfig", s_albumConfig)
				.Set("m_Canvas", ui.AddComponent<Canvas>())
				.Set("m_TabsLayoutGroup", tabs.GetComponent<HorizontalLayoutGroup>())
				.Set("m_PagesGridLayout", pages.GetComponent<GridLayoutGroup>())
				.Set("m_PagesScrollRect", pagesView.GetComponent<ScrollRect>())
				.Set("m_PaginatorUIWidget", paginatorWidget)
				.Set("m_BackButton", AlbumObject(ui, "BackButton", typeof(Button)).GetComponent<Button>())
				.Set("unlockButton", unlock.GetComponent<Button>())
				.Set("unlockAdLayout", adLayout)
				.Set("unlockCurrencyLayout", currencyLayout)
				.Set("unlockCurrencyText", AlbumObject(currencyLayout, "Price", typeof(Text)).GetComponent<Text>())
				.Set("m_getGiftInstrument", ui.AddComponent<GetInstrumentGift>())
				.Set("m_getGiftWelder", ui.AddComponent<GetWeldingGift>())
				.Set("m_AutoscrollingSpeed", 2f)
				.Set("m_RandomUnlockSelectDelay", 0.2f)
				.Set("m_RandomUnlockSelectDuration", 1.5f)
				.Set("m_RandomUnlockSelectDelayAnimationCurve", new AnimationCurve(new Keyframe(0f, 0.05f), new Keyframe(1f, 0.3f)));
			return ui;
		}

		private static void AlbumCell(GameObject page, string name)
		{
			GameObject cell = AlbumObject(page, name, typeof(Button));
			cell.AddComponent<AlbumCellUIController>()
				.Set("m_IconImage", AlbumObject(cell, "Icon", typeof(Image)).GetComponent<Image>())
				.Set("m_EquipGroupRectTransform", AlbumObject(cell, "Equipped").transform)
				.Set("m_BlockGroupRectTransform", AlbumObject(cell, "Locked").transform)
				.Set("m_CellButton", cell.GetComponent<Button>())
				.Set("m_SelectGroupRectTransform", AlbumObject(cell, "Selected").transform)
				.Set("m_OpenItemParticleSystem", AlbumObject(cell, "OpenFX", typeof(ParticleSystem)).GetComponent<ParticleSystem>())
				.Set("m_EqippedItemParticleSystem", AlbumObject(cell, "EquipFX", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
		}

		/// <summary>A UI or scene object under the parent (a root without one), with a RectTransform and the given components.</summary>
		private static GameObject AlbumObject(GameObject parent, string name, params System.Type[] components)
		{
			var gameObject = new GameObject(name);
			gameObject.AddComponent<RectTransform>();
			if (parent != null)
				gameObject.transform.SetParent(parent.transform, false);
			foreach (System.Type component in components)
				gameObject.AddComponent(component);
			return gameObject;
		}
	}
}
