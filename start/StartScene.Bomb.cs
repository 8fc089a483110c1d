/*
 * Builds the bomb game's content in code. It makes the blinking, levels, bonus-level and gift-icon
 * configs, the tool configs, and the first level's prefab with its panel and numpad modules. It
 * also builds the game camera, the canvas views and the level managers. BuildBombLevel drives
 * this: BombAssets returns the installer that becomes the scene context's only ScriptableObject
 * installer, then BuildLevelPackage gets that installer, the level prefab and the managers object.
 * Instruments must run before BombAssets, because the installer's InstrumentsController takes
 * s_instruments as it stands at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Installers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>
		/// The first level's bomb and its modules, sequence by sequence, then its bad and neutral modules,
		/// as the level's prefab holds them.
		/// </summary>
		public static class BombLevel
		{
			/// <summary>
			/// This is the prefab name of the first level: LevelPrefab is built with it, and it is
			/// the first entry of Levels.
			/// </summary>
			public const string Name = "Level_1";
			public const string PanelModule = "PanelModule";
			public const string NumpadModule = "NumpadModule";
			public const string BadModule = "BadTimer";
			public const string NeutralModule = "NeutralTimer";

			/// <summary>
			/// There are two sequences of one module each, panel then numpad. LevelPrefab maps each
			/// name through its module dictionary, so a name listed here without a built module
			/// there throws KeyNotFoundException.
			/// </summary>
			public static readonly string[][] Sequences = { new[] { PanelModule }, new[] { NumpadModule } };
			public const string GoalText = "DEFUSE THE BOMB";
		}

		/// <summary>The tool the panel's button needs and a better one of the same kind.</summary>
		public const string ScrewdriverId = "tool_screwdriver_1";
		public const string GoldenScrewdriverId = "tool_screwdriver_2";

		/// <summary>
		/// The config assets (tools, levels, bonus levels and their gifts' icons), the tool prefabs and the
		/// level's prefab, as the asset files hold them.
		/// </summary>
		private static BombGameInstaller BombAssets(out GameObject levelPrefab)
		{
			// Blinking restarts every 1 s and lasts 0.5 s with a 1 s interval; the asset is
			// registered with EngineHost under its type's name, which is also its asset name.
			var blinking = ScriptableObject.CreateInstance<BlinkingObjectsConfig>()
				.Set("blinkingRestartTime", 1f)
				.Set("blinkingDurationTime", 0.5f)
				.Set("blinkingIntervalTime", 1f)
				.Set("cameraBlinkingObjectsMaterial", new Material((Shader)null));
			blinking.name = nameof(BlinkingObjectsConfig);
			EngineHost.RegisterResource(nameof(BlinkingObjectsConfig), blinking);

			// Each call makes a new levels config with an empty list, replacing any earlier one;
			// the level prefabs are built right after it.
			s_levels = ScriptableObject.CreateInstance<LevelsConfig>();
			s_levels.levels = new List<Level>();
			levelPrefab = LevelPrefab(BombLevel.Name);
			ModuleLevelPrefabs();
			WiresLevelPrefab();

			var bonusLevels = ScriptableObject.CreateInstance<BonusLevelsConfig>();
			// Level 12 gives the plain screwdriver with AmountOfLevels 1, and level 5 gives the
			// golden one with AmountOfLevels 2; the array is not in level order.
			bonusLevels.BonusLevels = new[]
			{
				new BonusLevelsConfig.BonusLevelConfig { m_levelNumber = 12, m_giftId = ScrewdriverId, AmountOfLevels = 1 },
				new BonusLevelsConfig.BonusLevelConfig { m_levelNumber = 5, m_giftId = GoldenScrewdriverId, AmountOfLevels = 2 }
			};
			var giftsToIcons = ScriptableObject.CreateInstance<BonusLevelGiftsToIcons>();
			// Makes one icon entry per gift id, with sprites named from the id, e.g.
			// tool_screwdriver_1_back and tool_screwdriver_1_fill.
			giftsToIcons.Configs = new[] { ScrewdriverId, GoldenScrewdriverId }.Select(id => new BonusLevelGiftsToIcons.BonusLevelGiftToIcons
			{
				m_giftId = id,
				m_progressBackgroundSprite = new Sprite { name = id + "_back" },
				m_progressFillSprite = new Sprite { name = id + "_fill" }
			}).ToArray();

			// The controller gets s_instruments as it is now, so it is null here unless
			// Instruments has already run.
			return ScriptableObject.CreateInstance<BombGameInstaller>()
				.Set("instrumentsController", new InstrumentsController().Set("_insturmentsConfig", s_instruments))
				.Set("bonusLevelsConfig", bonusLevels)
				.Set("bonusLevelGiftsToIcons", giftsToIcons);
		}

		/// <summary>The bombs by level: level N plays the bomb of the Nth name (and after the last, the levels go round them again).</summary>
		public static readonly string[] Levels =
		{
			BombLevel.Name, ModuleLevels.HoldButton, ModuleLevels.Switches, ModuleLevels.Removables, ModuleLevels.PressureMeter, ModuleLevels.Keypad,
			ModuleLevels.Clock, ModuleLevels.ScreenProtector, ModuleLevels.CapScrews, ModuleLevels.Buttons, ModuleLevels.Timer,
			ModuleLevels.Bioshok, ModuleLevels.MovingKey, ModuleLevels.HourGlass, ModuleLevels.InsertChip, ModuleLevels.ConnectAPlug,
			ModuleLevels.SlotMachine, ModuleLevels.ParkingJam, ModuleLevels.Ikea, ModuleLevels.Dots, WiresLevel.Name, ModuleLevels.CylinderLock
		};

		/// <summary>The levels' config asset, which the level manager reads too.</summary>
		private static LevelsConfig s_levels;

		/// <summary>The tools' config asset, which the bomb's instruments and the gifts' tool preview share.</summary>
		private static ModuleInstruments s_instruments;

		private static void Instruments()
		{
			s_instruments = ScriptableObject.CreateInstance<ModuleInstruments>();
			s_instruments.Configs = new List<ModuleInstrument>
			{
				Tool(GoldenScrewdriverId, ModuleType.Button, 1, 10),
				Tool(ScrewdriverId, ModuleType.Button, 0, 0)
			};
		}

		/// <summary>
		/// Creates a prefab named by the id with an Instrument component, and a config asset whose
		/// name and m_id are both the id. For example, Tool(GoldenScrewdriverId, ModuleType.Button,
		/// 1, 10) gives InstrumentLevel 1 and LevelId 10.
		/// </summary>
		private static ModuleInstrument Tool(string id, ModuleType moduleType, int level, int levelId)
		{
			var prefab = EngineHost.CreatePrefab(id);
			var tool = ScriptableObject.CreateInstance<ModuleInstrument>();
			tool.name = id;
			tool.m_id = id;
			tool.ModuleType = moduleType;
			tool.InstrumentLevel = level;
			tool.LevelId = levelId;
			tool.options.Status = StatusOption.withLevels;
			tool.options.ItemDetailScaleDefault = 0.5f;
			tool.Prefab = prefab.AddComponent<Instrument>().Set("_objectsNotForPreview", new GameObject[0]);
			return tool;
		}

		/// <summary>
		/// The first level's prefab: the bomb with its modules, each with its colliding parts, laid out before
		/// the game camera (the panel's button, tapped through its states, left; the numpad right).
		/// </summary>
		private static GameObject LevelPrefab(string name)
		{
			GameObject level = EngineHost.CreatePrefab(name);
			// The layer is set before any child is added, because Child copies the parent's layer,
			// so every module and part ends up on layer 9 too.
			level.layer = 9;

			// The panel at x = -2 and the numpad at x = 2 sit on either side of the origin, which
			// the game camera faces from z = -10.
			ButtonModuleScript panelModule = ButtonModule(level, BombLevel.PanelModule, new Vector3(-2f, 0f, 0f), false, 0f);
			panelModule.gameObject.AddComponent<BlinkingObject>();

			GameObject numpad = Child(level, BombLevel.NumpadModule, new Vector3(2f, 0f, 0f));
			var pads = new List<Numpad.Pad>();
			// Three pads are stacked downwards: i = 0, 1 and 2 puts them at y = 1.5, 0 and -1.5,
			// each scaled to half height.
			for (int i = 0; i < 3; i++)
			{
				GameObject pad = Part(numpad, "Pad" + i, new Vector3(0f, 1.5f - 1.5f * i, 0f));
				pad.transform.localScale = new Vector3(1f, 0.5f, 1f);
				var renderer = pad.AddComponent<MeshRenderer>();
				renderer.materials = new Material[2];
				pads.Add(pad.AddComponent<Numpad.Pad>()
					.Set("meshRenderer", renderer)
					.Set("pressedMaterial", new Material((Shader)null) { name = "Pressed" })
					.Set("unpressedMaterial", new Material((Shader)null) { name = "Unpressed" }));
			}
			// All three pads go into allPads, but only pads 0 and 1 are set as sequencePads. Each
			// press plays ButtonClick and completion plays sound_5; both names come from the
			// Sounds list.
			var numpadModule = numpad.AddComponent<Numpad.Numpad>()
				.Set("soundPressPad", "ButtonClick")
				.Set("allPads", pads.ToArray())
				.Set("sequencePads", new[] { pads[0], pads[1] })
				.Set("m_soundOnComplete", "sound_5");

			// These are timer modules set to 5, placed below (y = -3) and above (y = 3) the bomb.
			// They are made with Child, not Part, so they get no collider.
			var bad = Child(level, BombLevel.BadModule, new Vector3(0f, -3f, 0f)).AddComponent<TimerModule>().Set("time", 5f);
			var neutral = Child(level, BombLevel.NeutralModule, new Vector3(0f, 3f, 0f)).AddComponent<TimerModule>().Set("time", 5f);

			var sequences = new List<BombInfo.ModuleSequence>();
			// Maps the sequence names to the built modules, so each BombLevel.Sequences entry
			// becomes a ModuleSequence of components.
			var modules = new Dictionary<string, ModuleClass> { [BombLevel.PanelModule] = panelModule, [BombLevel.NumpadModule] = numpadModule };
			foreach (string[] names in BombLevel.Sequences)
				sequences.Add(new BombInfo.ModuleSequence().Set("m_modules", System.Array.ConvertAll(names, n => modules[n])));
			level.AddComponent<BombInfo>()
				.Set("m_moduleSequences", sequences.ToArray())
				.Set("m_badModules", new ModuleClass[] { bad })
				.Set("m_neutralModules", new ModuleClass[] { neutral })
				.Set("_goalText", BombLevel.GoalText)
				.Set("_goalIcon", new Sprite { name = "GoalIcon" })
				.Set("_startShowTime", 60f)
				.Set("m_bombAnimator", level.AddComponent<Animator>())
				.Set("m_endAnimator", level.AddComponent<Animator>());
			return level;
		}

		/// <summary>
		/// SetParent with false keeps the child's local values, and the local position is set after
		/// parenting, so it is relative to the parent.
		/// </summary>
		private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
		{
			var child = new GameObject(name);
			child.layer = parent.layer;
			child.transform.SetParent(parent.transform, false);
			child.transform.localPosition = localPosition;
			return child;
		}

		/// <summary>
		/// Same as Child plus a BoxCollider, which gives the part something the physics system can
		/// hit; the numpad's pads are built this way.
		/// </summary>
		private static GameObject Part(GameObject module, string name, Vector3 localPosition)
		{
			GameObject part = Child(module, name, localPosition);
			part.AddComponent<BoxCollider>();
			return part;
		}

		/// <summary>
		/// The game scene's bomb level: its installer, its camera (with the blink effect), the feedback
		/// view and level goal on their canvas, the level's managers and the level built from its prefab.
		/// </summary>
		private static void BuildBombLevel(SceneContext context)
		{
			// The configs and prefabs are built first, then the context's installer list is
			// replaced with just this installer.
			BombGameInstaller installer = BombAssets(out GameObject levelPrefab);
			context.ScriptableObjectInstallers = new List<ScriptableObjectInstaller> { installer };

			var cameras = new GameObject("Cameras");
			// The camera is tagged MainCamera and placed 10 units back on z, facing the origin.
			var cameraObject = new GameObject("GameCamera") { tag = "MainCamera" };
			cameraObject.transform.SetParent(cameras.transform, false);
			cameraObject.transform.position = new Vector3(0f, 0f, -10f);
			Camera camera = cameraObject.AddComponent<Camera>();
			cameraObject.AddComponent<CameraBlinkingObjects>()
				.Set("maskMaterial", new Material((Shader)null))
				.Set("finalMaterial", new Material((Shader)null));

			var canvas = new GameObject("GameCanvas");
			var canvasRect = canvas.AddComponent<RectTransform>();
			canvas.AddComponent<CanvasRotationUI>();
			FeedbackView(canvas, canvasRect, camera);
			LevelGoal(canvas);

			var managers = new GameObject("LevelManagers");
			managers.AddComponent<LevelManager>();
			managers.AddComponent<BoostersController>();
			managers.AddComponent<RoomsController>();
			managers.AddComponent<VFXManager>();
			managers.AddComponent<Core.LeanTouchEvents>();

			BuildLevelPackage(installer, levelPrefab, managers);
		}

		/// <summary>
		/// FeedbackView is a child of the canvas and holds FeedbackParent with the text and
		/// animator. Positive feedback has two texts and negative feedback has one.
		/// </summary>
		private static void FeedbackView(GameObject canvas, RectTransform canvasRect, Camera camera)
		{
			var view = new GameObject("FeedbackView");
			view.transform.SetParent(canvas.transform, false);
			var parent = new GameObject("FeedbackParent");
			parent.transform.SetParent(view.transform, false);
			var text = parent.AddComponent<TextMeshProUGUI>();
			view.AddComponent<FeedbackView>()
				.Set("m_canvas", canvasRect)
				.Set("m_sceneCamera", camera)
				.Set("m_feedbackParent", parent.AddComponent<RectTransform>())
				.Set("m_feedbackText", text)
				.Set("m_feedbackAnimator", parent.AddComponent<Animator>())
				.Set("m_positiveFeedback", Feedback(FeedbackType.Positive, "sound_5", new Color(0f, 1f, 0f), "GREAT!", "UseCount USES!"))
				.Set("m_negativeFeedback", Feedback(FeedbackType.Negative, "ButtonClick", new Color(1f, 0f, 0f), "WRONG!"));
		}

		/// <summary>
		/// Each call makes its own particle prefab named from the type; for example, Positive gives
		/// PositiveParticle. The params texts become the feedback text list.
		/// </summary>
		private static FeedbackConfig Feedback(FeedbackType type, string sound, Color color, params string[] texts)
		{
			var particle = EngineHost.CreatePrefab(type + "Particle").AddComponent<ParticleSystem>();
			return ScriptableObject.CreateInstance<FeedbackConfig>()
				.Set("m_particleSystem", particle)
				.Set("m_soundEffect", sound)
				.Set("m_feedbackTexts", new List<string>(texts))
				.Set("m_textColor", color)
				.Set("_isTextStatic", false)
				.Set("m_feedbackType", type);
		}

		private static void LevelGoal(GameObject canvas)
		{
			var goal = new GameObject("LevelGoal");
			goal.transform.SetParent(canvas.transform, false);
			// Rect parents each new RectTransform under goal, which is what lets the Find calls
			// below locate Disabled and Enabled.
			RectTransform Rect(string name)
			{
				var rect = new GameObject(name).AddComponent<RectTransform>();
				rect.transform.SetParent(goal.transform, false);
				return rect;
			}
			var text = new GameObject("GoalText").AddComponent<TextMeshProUGUI>();
			text.transform.SetParent(goal.transform, false);
			var icon = new GameObject("GoalIcon").AddComponent<Image>();
			icon.transform.SetParent(goal.transform, false);
			goal.AddComponent<LevelGoalUI>()
				.Set("_infoButton", goal.AddComponent<Button>())
				.Set("_goalTexts", new TMP_Text[] { text })
				.Set("_goalIcon", icon)
				.Set("_animTime", 0.3f)
				.Set("_curContainer", Rect("Container"))
				.Set("_disableContainer", Rect("Disabled"))
				.Set("_enabledContainer", Rect("Enabled"));
			// The goal's expanded and minimised sizes.
			goal.transform.Find("Disabled").GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
			goal.transform.Find("Enabled").GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 200f);
		}
	}
}
