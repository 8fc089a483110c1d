/*
 * Builds the workshop in code. Workshop registers BuildWorkshop under the scene name and appends
 * the workshop installer to the start scene's context. It then puts both gift getters on the
 * existing gifts installer and returns a loader that loads "Workshop" additively. BuildWorkshop,
 * registered for that name, creates the scene's context, configs, cash machine, income popup and
 * environments, then passes them to WorkshopScreen in the other part of this class. Each config is
 * created once, and that same instance goes to every component that reads it, so all of them see
 * the same levels.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALRIRO.Model;
using Installers;
using Model.Item.Workshop;
using Modules.Workshop.Scripts.Views;
using RaldeRa.Workshop;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The workshop: its installer and loader in the start scene (the loader loads the workshop's data, then its
	/// scene), the character and customization gift getters on the gifts' installer, and the workshop scene,
	/// "Workshop": its installer, the cash machine with its popup, profit and income views, the environments of the
	/// workshop, cash machine, customization and a level-gated object, the status manager, and the configs they read.
	/// </summary>
	public static partial class StartScene
	{
		/// <summary>
		/// The one name used both to register the builder and in the loader's scene settings, so
		/// the two always agree.
		/// </summary>
		public const string WorkshopScene = "Workshop";

		/// <summary>Joins the workshop to the start scene and returns its loader.</summary>
		private static Loading Workshop(SceneContext context, GameObject loaders)
		{
			// BuildWorkshop is passed as a method group, not called, so nothing of the workshop
			// scene is built at this point.
			EngineHost.RegisterScene(WorkshopScene, BuildWorkshop);
			// Append yields a new sequence holding the existing installers plus this one, and that
			// sequence is assigned back, so the start scene keeps its own installers.
			context.Installers = context.Installers.Append(new GameObject("WorkshopInstaller").AddComponent<WorkshopInstaller>());
			// The gifts installer must already be in a loaded scene: FindObjectOfType gives null
			// when there is none, and reading gameObject from it then throws. WorkshopScreen later
			// looks up the GetCharacterGift added here from the workshop scene.
			GameObject gifts = Object.FindObjectOfType<GiftsInstaller>().gameObject;
			gifts.AddComponent<GetCharacterGift>();
			gifts.AddComponent<GetCustomizationGift>();
			// Additive mode loads the workshop next to the start scene instead of replacing it, so
			// objects of both scenes stay reachable.
			return loaders.AddComponent<LoadingWorkshop>()
				.Set("m_name", WorkshopScene)
				.Set("m_scenes", new List<SceneLoadingSettings> { new SceneLoadingSettings { m_name = WorkshopScene, m_mode = LoadSceneMode.Additive } });
		}

		/// <summary>
		/// Builds the workshop scene's objects. The configs come first because the view, status
		/// manager, cash machine and environments all take them, and the screen is built last from
		/// the view, machine, status manager and environments made here.
		/// </summary>
		private static void BuildWorkshop()
		{
			var context = ModuleSceneContext();
			// Unlike the start scene, whose installers are appended to, this context gets a new
			// list holding only the workshop scene's own installer.
			context.Installers = new List<MonoInstaller> { new GameObject("WorkshopSceneInstaller").AddComponent<WorkshopSceneInstaller>() };
			// The scene gets its own EventSystem, which Unity's UI needs to deliver clicks to the
			// buttons made below.
			new GameObject("EventSystem").AddComponent<EventSystem>();

			// The view and the status manager receive the very same two config instances, so a
			// level changed in one is seen by the other.
			WorkshopConfig workshopConfig = WorkshopLevels();
			CashMachineConfig cashMachineConfig = CashMachineLevels();
			var view = new GameObject("WorkshopView").AddComponent<WorkshopView>()
				.Set("m_config", workshopConfig)
				.Set("m_cashmachineConfig", cashMachineConfig);
			CoefficientConfig coefficients = CoefficientLevels();
			var status = new GameObject("WorkshopStatusManager").AddComponent<WorkshopStatusManager>()
				.Set("m_config", workshopConfig)
				.Set("m_cashmachineConfig", cashMachineConfig)
				.Set("m_coefficientConfig", coefficients);

			var ui = new GameObject("WorkshopUI");
			var canvas = ui.AddComponent<Canvas>();
			var profit = WorkshopObject(ui, "CashProfit", typeof(RectTransform));
			// The profit view's text and icon are children of the CashProfit object under the
			// workshop UI; ProfitIcons builds its thresholds list.
			profit.AddComponent<CashProfitView>()
				.Set("_profitText", WorkshopObject(profit, "Text", typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>())
				.Set("_icon", WorkshopObject(profit, "Icon", typeof(RectTransform), typeof(Image)).GetComponent<Image>())
				.Set("_profitViewData", ProfitIcons(0, 50, 200));
			var openButton = WorkshopObject(ui, "OpenCashMachineButton", typeof(Button)).GetComponent<Button>();
			// The popup is placed under the view's GameObject, while its coin spawner goes under
			// this UI with its canvas.
			PassiveIncomePopup popup = IncomePopup(view.gameObject, ui, canvas);

			// The workshop stands apart from the bomb, which shares the world with it.
			var machine = new GameObject("CashMachine");
			machine.transform.position = new Vector3(100f, 0f, 100f);
			machine.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
			var incomeView = WorkshopObject(machine, "IncomeView", typeof(Animator));
			incomeView.AddComponent<CashIncomeView>()
				.Set("_textRotation", new Vector3(0f, 180f, 0f))
				.Set("_secondsToShow", 1.5f);
			WorkshopObject(incomeView, "Text", typeof(TextMeshPro));
			// One environment prefab per cash machine level, taken from the config's m_level
			// values: levels 0, 1 and 2 give CashMachine0, CashMachine1 and CashMachine2, so the
			// two lists cannot drift apart.
			machine.AddComponent<UpdatingEnvironment>()
				.Set("m_configItem", EnvironmentLevels("CashMachine", cashMachineConfig.Levels.Select(l => l.m_level)))
				.Set("m_typeEnvironment", UpdatingEnvironment.TypeEnvironment.Cashmachine);
			var calculation = machine.AddComponent<CashMachineCalculation>()
				.Set("m_workshopView", view)
				.Set("m_incomePopup", popup)
				.Set("m_openableEffectAnim", WorkshopObject(machine, "OpenableEffect", typeof(Animator)).GetComponent<Animator>())
				.Set("m_openableEffectDelay", 3f)
				.Set("m_buttonOpenCashMachine", openButton);

			var workshopItem = new GameObject("WorkshopItem");
			// Workshop levels 0 to 3 give the prefabs Workshop0 to Workshop3 in the same way.
			workshopItem.AddComponent<UpdatingEnvironment>()
				.Set("m_configItem", EnvironmentLevels("Workshop", workshopConfig.Levels.Select(l => l.m_level)))
				.Set("m_typeEnvironment", UpdatingEnvironment.TypeEnvironment.WorkshopItem);
			// The lamp config's id and its customization item's id are the same string,
			// customization_lamp.
			var lamp = ScriptableObject.CreateInstance<CustomizationGiftConfig>();
			lamp.m_id = "customization_lamp";
			lamp.customizationItem = new CustomizationItem { Id = "customization_lamp" };
			lamp.m_prefab = EngineHost.CreatePrefab("Lamp");
			var customLamp = new GameObject("CustomLamp");
			customLamp.AddComponent<UpdatingCustomEnvironment>().Set("m_configItem", lamp);
			// The poster is a child of the workshop item and carries levels 2 and 3 only.
			WorkshopObject(workshopItem, "Poster").AddComponent<DynamicObject>().Set("m_levels", new List<int> { 2, 3 });
			// Everything built above is handed on; WorkshopScreen wires the view's buttons,
			// cameras, environments and upgrade screens.
			WorkshopScreen(view, calculation, status, coefficients, workshopItem, customLamp);
		}

		/// <summary>
		/// The income popup inside the workshop view, inactive until shown, with its texts, video icon, collect and close
		/// buttons and coins panel, and the spawner in the interface that flies the coins to that panel.
		/// </summary>
		private static PassiveIncomePopup IncomePopup(GameObject view, GameObject ui, Canvas canvas)
		{
			// Made under the view and switched off at once. Unity runs Awake on components of an
			// inactive object only when the object becomes active, so every field set below is in
			// place by then.
			var window = WorkshopObject(view, "PassiveIncomePopup", typeof(Animator));
			window.SetActive(false);
			var popup = window.AddComponent<PassiveIncomePopup>();
			var coinsBar = WorkshopObject(window, "CoinsBar");
			var coinsIcon = WorkshopObject(coinsBar, "Icon", typeof(RectTransform), typeof(Image));
			// The coins panel's Animator and ParticleSystem sit on the bar itself, its single
			// counter is a child Text, and the numeric format "0" shows whole numbers with no
			// decimals.
			coinsBar.AddComponent<UI.Views.Panels.CoinsPanelView>()
				.Set("m_coinsBarAnim", coinsBar.AddComponent<Animator>())
				.Set("increaseFX", coinsBar.AddComponent<ParticleSystem>())
				.Set("m_IconImage", coinsIcon.GetComponent<Image>())
				.Set("m_coinsCounters", new List<Text> { WorkshopObject(coinsBar, "Counter", typeof(Text)).GetComponent<Text>() })
				.Set("format", "0")
				.Set("updateDuration", 0.5f);
			// The spawner lives under the workshop UI's canvas but is given the coins icon inside
			// the popup as the transform the coins fly toward.
			var spawner = CoinsFlySpawner(WorkshopObject(ui, "CoinsFlyItemsSpawner"), canvas, coinsIcon.transform);

			// The collect button's CanvasGroup and Image both go to the popup, as m_collectButton
			// and m_collectX3, and its children hold the x3 income text, the video icon and the
			// multiple mark.
			var collect = WorkshopObject(window, "CollectButton", typeof(RectTransform), typeof(Image), typeof(Button), typeof(CanvasGroup));
			collect.GetComponent<Button>().onClick.AddListener(popup.OnCollectClick);
			var close = WorkshopObject(window, "CloseButton", typeof(RectTransform), typeof(Image), typeof(Button));
			close.GetComponent<Button>().onClick.AddListener(popup.OnCloseClick);
			// The Set calls chain on the popup, and the chain's result is returned, so the caller
			// receives the configured popup.
			return popup
				.Set("m_timeDelayIncomeX1", 2f)
				.Set("m_collectButton", collect.GetComponent<CanvasGroup>())
				.Set("m_collectX3", collect.GetComponent<Image>())
				.Set("m_incomeText", WorkshopObject(window, "Income", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>())
				.Set("m_incomeTextx3", WorkshopObject(collect, "IncomeX3", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>())
				.Set("m_iconVideoX3", WorkshopObject(collect, "VideoIcon", typeof(Image)).GetComponent<Image>())
				.Set("m_closeButtonBack", WorkshopObject(close, "Back", typeof(Image)).GetComponent<Image>())
				.Set("m_closeButtonCenter", WorkshopObject(close, "Center", typeof(Image)).GetComponent<Image>())
				.Set("m_multiple", WorkshopObject(collect, "Multiple", typeof(Image)).GetComponent<Image>())
				.Set("m_flyItemsSpawner", spawner);
		}

		/// <summary>An icon for each profit threshold (the data type is internal to the game).</summary>
		private static IList ProfitIcons(params int[] thresholds)
		{
			// The data type is looked up by its full name. If it is renamed or moved, GetType
			// returns null and MakeGenericType below throws.
			System.Type dataType = typeof(CashProfitView).Assembly.GetType("Modules.Workshop.Scripts.Views.ProfitViewData");
			// A List of that runtime type is built by reflection and handled as a plain IList.
			var icons = (IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(dataType));
			foreach (int min in thresholds)
				icons.Add(System.Activator.CreateInstance(dataType, true).Set("minProfit", min).Set("sprite", new Sprite { name = "profit_" + min }));
			return icons;
		}

		/// <summary>Per level: price, income value per period of minutes, income cap, and whether a video upgrades it.</summary>
		private static WorkshopConfig WorkshopLevels()
		{
			var config = ScriptableObject.CreateInstance<WorkshopConfig>();
			// Each entry's m_level equals its index. Prices rise 0, 100, 300, 800; only level 2
			// has an income period of 2 and a video upgrade; and at every level the cap equals the
			// max income value.
			config.Levels = new List<WorkshopConfig.LevelItem>
			{
				new WorkshopConfig.LevelItem { m_level = 0, m_price = 0, m_incomeValue = 10, m_incomePeriod = 1, m_incomeCap = 100, m_maxIncomeValue = 100 },
				new WorkshopConfig.LevelItem { m_level = 1, m_price = 100, m_incomeValue = 20, m_incomePeriod = 1, m_incomeCap = 200, m_maxIncomeValue = 200 },
				new WorkshopConfig.LevelItem { m_level = 2, m_price = 300, m_incomeValue = 60, m_incomePeriod = 2, m_incomeCap = 400, m_maxIncomeValue = 400, m_adUpdate = true },
				new WorkshopConfig.LevelItem { m_level = 3, m_price = 800, m_incomeValue = 80, m_incomePeriod = 1, m_incomeCap = 800, m_maxIncomeValue = 800 }
			};
			config.MinIncomeValue = 1;
			config.UpgradeWorkshopWatchAdPeriodMinutes = 30;
			config.UpgradeRewardWatchAdPeriodMinutes = 30;
			return config;
		}

		/// <summary>Per level: upgrade cost, income value per period of minutes, income cap, video upgrade and character gift.</summary>
		private static CashMachineConfig CashMachineLevels()
		{
			// The robot gift is attached to cash machine level 1 only. Its id, character_robot, is
			// also the name of one of the characters WorkshopScreen places in the workshop.
			var robot = ScriptableObject.CreateInstance<CharacterGiftConfig>();
			robot.m_id = "character_robot";
			robot.characterItem = new CharacterItem { Id = "character_robot", m_incomeValue = 6, m_incomePeriod = 2, characterRare = CharacterItem.ECharacterRare.rare };
			var config = ScriptableObject.CreateInstance<CashMachineConfig>();
			// Upgrade costs are 50, 150 and 400 for levels 0 to 2, and only level 1 can be
			// upgraded by video. These m_level values also name the machine's environment prefabs.
			config.Levels = new List<CashMachineConfig.LevelItem>
			{
				new CashMachineConfig.LevelItem { m_level = 0, m_upgradeCost = 50, m_incomeValue = 5, m_incomePeriod = 1, m_incomeCap = 50 },
				new CashMachineConfig.LevelItem { m_level = 1, m_upgradeCost = 150, m_incomeValue = 10, m_incomePeriod = 1, m_incomeCap = 100, m_adUpdate = true, m_characterItem = robot },
				new CashMachineConfig.LevelItem { m_level = 2, m_upgradeCost = 400, m_incomeValue = 20, m_incomePeriod = 1, m_incomeCap = 200 }
			};
			return config;
		}

		/// <summary>By list order: coefficient, price and whether a video upgrades it.</summary>
		private static CoefficientConfig CoefficientLevels()
		{
			// Entries carry no level field, so a coefficient's level is its list index: index 0 is
			// the free base 1, index 1 costs 200 for 1.5, and index 2 costs 500 for 2 and can be
			// had by video.
			var config = ScriptableObject.CreateInstance<CoefficientConfig>();
			config.Levels = new List<CoefficientConfig.LevelCoefficient>
			{
				new CoefficientConfig.LevelCoefficient { m_coefficient = 1f, m_price = 0 },
				new CoefficientConfig.LevelCoefficient { m_coefficient = 1.5f, m_price = 200 },
				new CoefficientConfig.LevelCoefficient { m_coefficient = 2f, m_price = 500, m_adUpdate = true }
			};
			return config;
		}

		/// <summary>A placeholder prefab for each level, named after the object and level.</summary>
		private static UpdatingEnvironmentConfig EnvironmentLevels(string name, IEnumerable<int> levels)
		{
			var config = ScriptableObject.CreateInstance<UpdatingEnvironmentConfig>();
			// Levels are used as given and in their order: levels 0, 1 and 2 with name CashMachine
			// give the prefabs CashMachine0, CashMachine1 and CashMachine2. ToList runs the Select
			// once, so the prefabs are created here and not again on each read.
			config.levelItems = levels.Select(level => new UpdatingEnvironmentConfig.LevelItem { m_level = level, m_prefab = EngineHost.CreatePrefab(name + level) }).ToList();
			return config;
		}

		/// <summary>
		/// Creates a named child of parent with the given components, added in order. SetParent
		/// with worldPositionStays false keeps the new object's zero local position, so it sits
		/// exactly at its parent, as the income view does at (100, 0, 100). With no component types
		/// it is a bare child; a null parent throws.
		/// </summary>
		private static GameObject WorkshopObject(GameObject parent, string name, params System.Type[] components)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			foreach (System.Type component in components)
				child.AddComponent(component);
			return child;
		}
	}
}
