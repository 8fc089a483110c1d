using System.Collections.Generic;
using System.Linq;
using Installers;
using Model;
using Storage;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The game's scenes and assets as the scene and asset files would hold them: the start scene with its
	/// scene context, loading controller, loaders, splash and loading screens and Main; the scenes the
	/// loaders load; the project's layers and the Resources assets.
	/// </summary>
	/// <remarks>
	/// Each part that joins the game adds its scene objects and assets in a file of its own,
	/// StartScene.PartName.cs, and one call here.
	/// </remarks>
	public static partial class StartScene
	{
		public const string Name = "Start";
		public const string MetaScene = "Meta";

		public static void Register()
		{
			EngineHost.LayerNames[8] = Layers.UI3D;
			EngineHost.LayerNames[9] = Layers.BOMB;
			EngineHost.LayerNames[10] = Layers.FLY_ITEM;
			EngineHost.LayerNames[11] = Layers.HOURGLASS;
			EngineHost.LayerNames[12] = Layers.HOURGLASS_BALL;

			EngineHost.RegisterResource("Splashscreen", SplashPrefab());
			RegisterAudio();
			EngineHost.RegisterScene(Name, Build);
			EngineHost.RegisterScene(MetaScene, () => { });
			RegisterMiniGame();
			RegisterLootbox();
		}

		/// <summary>
		/// The context of a scene a loader loads: it builds on the start scene's container, or on that of the scene
		/// it names (Zenject's parent contract); a reload after that scene is gone keeps the container it had.
		/// </summary>
		private static SceneContext ModuleSceneContext(string parentScene = Name)
		{
			var startContext = Object.FindObjectsOfType<SceneContext>().FirstOrDefault(c => c.gameObject.scene.name == parentScene);
			if (startContext != null)
				SceneContext.ParentContainer = startContext.Container;
			return new GameObject("SceneContext").AddComponent<SceneContext>();
		}

		private static GameObject SplashPrefab()
		{
			GameObject splash = EngineHost.CreatePrefab("Splashscreen");
			splash.AddComponent<SplashScreenController>()
				.Set("m_screenTime", 3f)
				.Set("m_animator", splash.AddComponent<Animator>());
			return splash;
		}

		private static void Build()
		{
			var context = new GameObject("SceneContext").AddComponent<SceneContext>();
			var installers = new GameObject("Installers");
			context.Installers = new List<MonoInstaller>
			{
				installers.AddComponent<MetaInstaller>(),
				installers.AddComponent<ModelInstaller>(),
				installers.AddComponent<StorageInstaller>(),
				installers.AddComponent<AudioInstaller>().Set("audioManager", s_audioManager)
			};
			BuildUI(context);
			BuildGifts(context);

			var loaders = new GameObject("Loaders");
			var meta = loaders.AddComponent<LoadingMeta>()
				.Set("m_name", MetaScene)
				.Set("m_scenes", new List<SceneLoadingSettings>
				{
					new SceneLoadingSettings { m_name = MetaScene, m_mode = LoadSceneMode.Additive },
					new SceneLoadingSettings { m_name = BombScene, m_mode = LoadSceneMode.Additive }
				});

			var loadingScreen = new GameObject("LoadingScreen");
			var bar = new GameObject("ProgressBar").AddComponent<Slider>();
			bar.transform.SetParent(loadingScreen.transform);
			var percent = new GameObject("Percent").AddComponent<TextMeshProUGUI>();
			percent.transform.SetParent(loadingScreen.transform);
			var loadingScreenController = loadingScreen.AddComponent<LoadingScreenController>()
				.Set("m_progressBar", bar)
				.Set("m_percent", percent)
				.Set("m_speed", 1f);

			var controller = new GameObject("LoadingController");
			var camera = new GameObject("LoadingCamera").AddComponent<Camera>();
			camera.transform.SetParent(controller.transform);
			controller.AddComponent<MacroCommandController>()
				.Set("m_macros", new List<MacroCommandController.Macro> { new MacroCommandController.Macro { m_name = "UPDATE_SAFE_AREA" } });
			controller.AddComponent<LoadingController>()
				.Set("m_loaders", new List<Loading> { meta, Workshop(context, loaders), LootboxData(loaders), Lootbox(context, loaders), FortuneWheel(loaders), RoomsLoader(context, loaders) })
				.Set("m_waiters", new List<Waiting> { RemoteConfig() })
				.Set("m_camera", camera)
				.Set("m_useCustomSplashScreen", false)
				.Set("m_loadingScreenController", loadingScreenController);

			PeriodicReward();
			BuildAlbum(context);
			new GameObject("Main").AddComponent<Main>();
			BuildNotifications();
			BuildAds();
		}
	}
}
