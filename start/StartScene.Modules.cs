/*
 * Builds the module levels as prefabs. ModuleLevelPrefabs registers the finish prefab and sets the
 * general config, then clears ModuleLevels.Prefabs and calls ModuleLevel once per level.
 * ModuleLevel creates the level, lets its callback add that level's modules, adds a bad and a
 * neutral timer, wraps all of them in a BombInfo with one sequence, and stores the prefab by name.
 * Each module helper builds its tree with Child, Part, Inactive and Mesh and returns its
 * Set-configured script, and that return value is what enters the sequence. The ModuleLevels
 * constants hold answers that several objects share.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>The levels after the first, each a bomb whose one sequence holds the modules of its kind.</summary>
		public static class ModuleLevels
		{
			/// <summary>
			/// Each name serves both as the prefab's name and as its key in Prefabs.
			/// </summary>
			public const string Buttons = "Level_Buttons";
			public const string HoldButton = "Level_HoldButton";
			public const string Keypad = "Level_Keypad";
			public const string Clock = "Level_Clock";
			public const string Switches = "Level_Switches";
			public const string Timer = "Level_Timer";
			public const string Removables = "Level_Removables";
			public const string PressureMeter = "Level_PressureMeter";
			public const string ScreenProtector = "Level_ScreenProtector";
			public const string CapScrews = "Level_CapScrews";
			public const string Bioshok = "Level_Bioshok";
			public const string MovingKey = "Level_MovingKey";
			public const string HourGlass = "Level_HourGlass";
			public const string InsertChip = "Level_InsertChip";
			public const string ConnectAPlug = "Level_ConnectAPlug";
			public const string SlotMachine = "Level_SlotMachine";
			public const string ParkingJam = "Level_ParkingJam";
			public const string Ikea = "Level_Ikea";
			public const string Dots = "Level_Dots";
			public const string CylinderLock = "Level_CylinderLock";

			/// <summary>
			/// The keypad's manualPassword and the code card's code both read this value, so a
			/// single change keeps them matched.
			/// </summary>
			public const string KeypadPassword = "4213";
			public const string KeypadClue = "LOOK AT THE SCANNER";
			/// <summary>
			/// Passed to ClockScript as desiredHour, against a starting hourPosition of 12.
			/// </summary>
			public const int ClockDesiredHour = 3;
			/// <summary>
			/// The cylinder lock's m_code, which lies within its number bounds of 0 to 9.
			/// </summary>
			public const int CylinderLockCode = 3;

			/// <summary>The level prefabs by name, as the level files hold them.</summary>
			public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		}

		/// <summary>
		/// The module levels' prefabs (the levels after the first, in this order), and the finish object the
		/// modules spawn on their completion.
		/// </summary>
		private static void ModuleLevelPrefabs()
		{
			// The finish object is registered under a Prefabs path before any level is built.
			var finish = EngineHost.CreatePrefab("FinishButtonManager");
			finish.AddComponent<TutorialModuleButtonScript>();
			EngineHost.RegisterResource("Prefabs/FinishButtonManager", finish);
			// The pressed-module color is (1, 0.5, 0), full red with half green.
			Configs.General = new GeneralConfig { pressedModuleColor = new Color(1f, 0.5f, 0f) };

			// Cleared first, so running this again rebuilds the set instead of mixing old and new
			// prefabs.
			ModuleLevels.Prefabs.Clear();
			// Each callback gets the fresh level object and returns its modules in sequence order;
			// here a tap button goes on the left at x -2 and a covered button on the right at x 2.
			ModuleLevel(ModuleLevels.Buttons, level => new ModuleClass[]
			{
				ButtonModule(level, "Button", new Vector3(-2f, 0f, 0f), false, 1.6f),
				CoveredButtonModule(level, new Vector3(2f, 0f, 0f))
			});
			ModuleLevel(ModuleLevels.HoldButton, level => new ModuleClass[] { ButtonModule(level, "HoldButton", new Vector3(0f, 2f, 0f), true, 2f) });
			ModuleLevel(ModuleLevels.Keypad, level => new ModuleClass[] { KeypadModule(level) });
			ModuleLevel(ModuleLevels.Clock, level => new ModuleClass[] { ClockModule(level) });
			ModuleLevel(ModuleLevels.Switches, level => new ModuleClass[] { ValveModule(level), RotarySwitchModule(level) });
			// Crate returns the same array it was given, so the battery and panel modules are both
			// the level's sequence and the crate's trigger.
			ModuleLevel(ModuleLevels.Removables, level => Crate(level, new ModuleClass[] { BatteryModule(level), BlockingPanelModule(level) }));
			ModuleLevel(ModuleLevels.PressureMeter, level => new ModuleClass[] { PressureMeterModule(level) });
			ModuleLevel(ModuleLevels.ScreenProtector, level => new ModuleClass[] { ScreenProtectorModule(level) });
			ModuleLevel(ModuleLevels.CapScrews, level => new ModuleClass[] { CapScrewsModule(level) });
			ModuleLevel(ModuleLevels.Bioshok, level => new ModuleClass[] { BioshokModule(level) });
			ModuleLevel(ModuleLevels.MovingKey, level => new ModuleClass[] { MovingKeyModule(level) });
			// The Timer level's only module is a 2-second TimerModule, made inline rather than by
			// a helper.
			ModuleLevel(ModuleLevels.Timer, level => new ModuleClass[] { Child(level, "Timer", Vector3.zero).AddComponent<TimerModule>().Set("time", 2f) });
			ModuleLevel(ModuleLevels.HourGlass, level => new ModuleClass[] { HourGlassModule(level) });
			ModuleLevel(ModuleLevels.InsertChip, level => new ModuleClass[] { InsertChipModule(level) });
			ModuleLevel(ModuleLevels.ConnectAPlug, level => new ModuleClass[] { ConnectAPlugModule(level) });
			ModuleLevel(ModuleLevels.SlotMachine, level => new ModuleClass[] { SlotMachineModule(level) });
			ModuleLevel(ModuleLevels.ParkingJam, level => new ModuleClass[] { ScrewCrossModule(level) });
			ModuleLevel(ModuleLevels.Ikea, level => new ModuleClass[] { IkeaModule(level) });
			ModuleLevel(ModuleLevels.Dots, level => new ModuleClass[] { DotsModule(level) });
			ModuleLevel(ModuleLevels.CylinderLock, level => new ModuleClass[] { CylinderLockModule(level) });
		}

		/// <summary>A level's bomb: its modules in one sequence, with a bad and a neutral timer.</summary>
		private static void ModuleLevel(string name, System.Func<GameObject, ModuleClass[]> modules)
		{
			GameObject level = EngineHost.CreatePrefab(name);
			level.layer = 9;
			// The callback runs exactly once, after the layer is set and before the timers exist,
			// and its result becomes the single sequence.
			ModuleClass[] sequence = modules(level);
			// The bad and neutral timers sit 30 units below and above the level's origin, and both
			// are set to 60.
			var bad = Child(level, "BadTimer", new Vector3(0f, -30f, 0f)).AddComponent<TimerModule>().Set("time", 60f);
			var neutral = Child(level, "NeutralTimer", new Vector3(0f, 30f, 0f)).AddComponent<TimerModule>().Set("time", 60f);
			// The bad and neutral lists each hold just their timer. The goal text is
			// BombLevel.GoalText, and two separate Animators are added for the bomb and the end.
			level.AddComponent<BombInfo>()
				.Set("m_moduleSequences", new[] { new BombInfo.ModuleSequence().Set("m_modules", sequence) })
				.Set("m_badModules", new ModuleClass[] { bad })
				.Set("m_neutralModules", new ModuleClass[] { neutral })
				.Set("_goalText", BombLevel.GoalText)
				.Set("_goalIcon", new Sprite { name = "GoalIcon" })
				.Set("_startShowTime", 60f)
				.Set("m_bombAnimator", level.AddComponent<Animator>())
				.Set("m_endAnimator", level.AddComponent<Animator>());
			// The indexer replaces any prefab already stored under the name, where Add would throw
			// on a duplicate key.
			ModuleLevels.Prefabs[name] = level;
		}

		/// <summary>A crate on the bomb that opens once the given modules are done.</summary>
		private static ModuleClass[] Crate(GameObject level, ModuleClass[] modules)
		{
			// The crate sits 3 units below the level's origin, with its own Animator given to Box.
			GameObject crate = Child(level, "Crate", new Vector3(0f, -3f, 0f));
			crate.AddComponent<Box>().Set("animator", crate.AddComponent<Animator>());
			// The special event is given the same module array. Its completionEvent gets a
			// persistent listener that calls ActivateSpecialEvent on a helper added to the crate.
			var special = crate.AddComponent<ModuleCompletionSpecialEvent>();
			special.modules = modules;
			special.completionEvent = new UnityEngine.Events.UnityEvent();
			UnityEditor.Events.UnityEventTools.AddPersistentListener(special.completionEvent, crate.AddComponent<ModuleSpecialEventHelper>().ActivateSpecialEvent);
			return modules;
		}

		/// <summary>
		/// Adds a MeshRenderer whose materials array is sized to the requested count; parts default
		/// to one, while the covered button's pressed part asks for five.
		/// </summary>
		private static MeshRenderer Mesh(GameObject owner, int materials = 1)
		{
			var renderer = owner.AddComponent<MeshRenderer>();
			renderer.materials = new Material[materials];
			for (int i = 0; i < materials; i++)
				renderer.materials[i] = new Material((Shader)null);
			return renderer;
		}

		/// <summary>
		/// Like Child, but the object is deactivated before it is returned, so scripts receive
		/// states and effects that start hidden.
		/// </summary>
		private static GameObject Inactive(GameObject parent, string name, Vector3 localPosition = default)
		{
			GameObject child = Child(parent, name, localPosition);
			child.SetActive(false);
			return child;
		}

		/// <summary>A button with three part states to tap through, or a hold bar when it must be held.</summary>
		private static ButtonModuleScript ButtonModule(GameObject level, string name, Vector3 position, bool haveToHold, float timeToHold)
		{
			// The Buttons level's tap button passes 1.6 for timeToHold, while HoldButton passes 2
			// and is the only one that sets haveToHold.
			GameObject button = Child(level, name, position);
			button.AddComponent<SphereCollider>();
			Mesh(Child(button, "Cap", Vector3.zero));
			GameObject states = Child(button, "PartStates", Vector3.zero);
			// Three part states, State0 to State2, all created inactive under PartStates.
			for (int i = 0; i < 3; i++)
				Inactive(states, "State" + i);
			GameObject bar = Inactive(button, "HoldBar");
			var fill = Child(bar, "Fill", Vector3.zero).AddComponent<Image>();
			var timeText = Child(button, "HoldTime", Vector3.zero);
			timeText.AddComponent<TextMesh>();
			// Ring and Base are the parts whose materials change color, and "sound_5" serves as
			// both MusicFile and the completion sound.
			return button.AddComponent<ButtonModuleScript>()
				.Set("partStates", states)
				.Set("usedState", Inactive(button, "Used"))
				.Set("completionEffect", Inactive(button, "CompletionEffect"))
				.Set("holdProgressionBar", fill)
				.Set("imageColor", new Color(1f, 0f, 0f))
				.Set("colorName", "Red")
				.Set("haveToHold", haveToHold)
				.Set("timeToHold", timeToHold)
				.Set("coverAnimator", button.AddComponent<Animator>())
				.Set("holdingTimeTxt", timeText)
				.Set("materialsToChangeColor", new[] { Mesh(Child(button, "Ring", Vector3.zero)).gameObject, Mesh(Child(button, "Base", Vector3.zero)).gameObject })
				.Set("touchParticles", Child(button, "TouchParticles", Vector3.zero).AddComponent<ParticleSystem>())
				.Set("MusicFile", "sound_5")
				.Set("m_soundOnComplete", "sound_5");
		}

		/// <summary>
		/// Cover must exist before the Set chain, because its object is found back by name with
		/// transform.Find for the color change.
		/// </summary>
		private static CoveredButtonModuleScript CoveredButtonModule(GameObject level, Vector3 position)
		{
			GameObject module = Child(level, "CoveredButton", position);
			GameObject pressed = Part(module, "ButtonPressed", Vector3.zero);
			Mesh(pressed, 5);
			Mesh(Child(module, "Cover", Vector3.zero));
			return module.AddComponent<CoveredButtonModuleScript>()
				.Set("buttonUp", Child(module, "ButtonUp", Vector3.zero))
				.Set("buttonPressed", pressed)
				.Set("instructionsName", "")
				.Set("coverAnimator", module.AddComponent<Animator>())
				.Set("materialsToChangeColor", new[] { module.transform.Find("Cover").gameObject });
		}

		/// <summary>
		/// The keypad: ten digit buttons in a grid, Confirm and Clear below, its display and clue; beside it a
		/// scanner reading the code card that shows its password.
		/// </summary>
		private static KeypadScript KeypadModule(GameObject level)
		{
			GameObject keypad = Child(level, "Keypad", new Vector3(-1f, 0f, 0f));
			keypad.AddComponent<AudioSource>();
			GameObject buttons = Child(keypad, "Buttons", Vector3.zero);
			for (int i = 0; i < 10; i++)
				Part(buttons, "Button" + i, new Vector3(-1f + (i % 3), 1.5f - (i / 3), 0f)).transform.localScale = Vector3.one * 0.8f;
			GameObject display = Child(keypad, "Display", new Vector3(0f, 2.5f, 0f));
			display.AddComponent<TextMesh>();
			display.AddComponent<KeypadText>();
			// The clue shares the display's spot, 2.5 above the keypad.
			GameObject clue = Child(keypad, "Clue", new Vector3(0f, 2.5f, 0f));
			clue.AddComponent<TextMesh>();
			// The password and the input both start empty, manualPassword holds the code to enter,
			// and the definition's FailRedirectClue holds the clue text.
			var module = keypad.AddComponent<KeypadScript>()
				.Set("m_password", "")
				.Set("input", "")
				.Set("displayText", display)
				.Set("clueText", clue)
				.Set("buttons", buttons)
				.Set("confirmButton", Part(keypad, "Confirm", new Vector3(0f, -2f, 0f)))
				.Set("clearButton", Part(keypad, "Clear", new Vector3(1.5f, -2f, 0f)))
				.Set("manualPassword", ModuleLevels.KeypadPassword)
				.Set("m_definition", new ModuleDefinition { FailRedirectClue = ModuleLevels.KeypadClue })
				.Set("m_soundOnComplete", "sound_5");

			// Card, scanner and stand share x -1 and y -6 and differ only in depth: card at z 5,
			// scanner at 0, stand at -3, with the scanner's target point at z 1.
			GameObject card = Part(level, "CodeCard", new Vector3(-1f, -6f, 5f));
			card.AddComponent<CodeScanner_Code>().Set("code", ModuleLevels.KeypadPassword);
			GameObject scanner = Child(level, "CodeScanner", new Vector3(-1f, -6f, 0f));
			var screen = Child(scanner, "Screen", Vector3.zero).AddComponent<TextMeshPro>();
			Part(level, "ScannerStand", new Vector3(-1f, -6f, -3f));
			scanner.AddComponent<CodeScanner>()
				.Set("displayText", screen)
				.Set("targetPoint", Child(scanner, "TargetPoint", new Vector3(0f, 0f, 1f)).transform);

			return module;
		}

		/// <summary>The cylinder lock: its current and next numbers, turned by taps on the cylinder until its code shows.</summary>
		private static CylinderLocks.CylinderLock CylinderLockModule(GameObject level)
		{
			GameObject cylinder = Part(level, "CylinderLock", Vector3.zero);
			// Local helper that adds a LockNumber whose text is a TextMeshPro on a separate
			// object, named with a "Text" suffix, at the same position.
			CylinderLocks.LockNumber LockNumber(string name, Vector3 position) => Child(cylinder, name, position).AddComponent<CylinderLocks.LockNumber>()
				.Set("m_text", Child(cylinder, name + "Text", position).AddComponent<TextMeshPro>());
			var generator = cylinder.AddComponent<CylinderLocks.NumberGenerator>()
				.Set("_currentLockNumber", LockNumber("CurrentNumber", Vector3.zero))
				.Set("_nextLockNumber", LockNumber("NextNumber", new Vector3(0f, 0f, 1f)));
			// Numbers run from 0 to 9 and each step turns 36 degrees, so the ten numbers together
			// make a full 360-degree turn.
			return cylinder.AddComponent<CylinderLocks.CylinderLock>()
				.Set("m_numberGenerator", generator)
				.Set("m_numberBounds", new Vector2Int(0, 9))
				.Set("m_rotationAngle", 36f)
				.Set("m_numberMultipleScale", 0.1f)
				.Set("m_numberColor", Color.white)
				.Set("m_code", ModuleLevels.CylinderLockCode);
		}

		/// <summary>The clock: its hand, the button that adds an hour and the confirm button.</summary>
		private static ClockScript ClockModule(GameObject level)
		{
			GameObject clock = Child(level, "Clock", Vector3.zero);
			// The hand is a RectTransform parented with worldPositionStays false, so it keeps its
			// local values under the clock.
			var hand = new GameObject("HourPointer").AddComponent<RectTransform>();
			hand.SetParent(clock.transform, false);
			// Local helper for the clock's two buttons: each is a Part with one mesh and a green
			// ButtonModuleScript whose PartStates child gets no states.
			ButtonModuleScript ClockButton(string name, Vector3 position)
			{
				GameObject button = Part(clock, name, position);
				Mesh(button);
				return button.AddComponent<ButtonModuleScript>()
					.Set("partStates", Child(button, "PartStates", Vector3.zero))
					.Set("imageColor", new Color(0f, 1f, 0f))
					.Set("colorName", "Green");
			}
			// Face and Frame are the parts that change color, and Used is the inactive state given
			// for a used button.
			return clock.AddComponent<ClockScript>()
				.Set("hourPosition", 12)
				.Set("desiredHour", ModuleLevels.ClockDesiredHour)
				.Set("hourPointer", hand.gameObject)
				.Set("hourChangeButton", ClockButton("HourButton", new Vector3(-1f, -2f, 0f)).gameObject)
				.Set("confirmButton", ClockButton("ConfirmButton", new Vector3(1f, -2f, 0f)).gameObject)
				.Set("buttonUsedState", Inactive(clock, "Used"))
				.Set("materialsToChangeColor", new[] { Mesh(Child(clock, "Face", Vector3.zero)).gameObject, Mesh(Child(clock, "Frame", Vector3.zero)).gameObject })
				.Set("m_soundOnComplete", "sound_5");
		}

		/// <summary>A valve facing the player, opened by a full turn within three seconds of holding it.</summary>
		private static Valve.Valve ValveModule(GameObject level)
		{
			GameObject module = Child(level, "Valve", new Vector3(-3f, -2f, 0f));
			// The valve is tilted -90 degrees about x and doubled in size. Its collider mesh has
			// bounds only, 1 by 0.1 by 1, which makes a flat hit area.
			module.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
			module.transform.localScale = Vector3.one * 2f;
			module.AddComponent<MeshCollider>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(1f, 0.1f, 1f)) };
			// global:: makes Valve resolve from the root namespace when naming Direction; the
			// valve turns clockwise with a time of 3.
			return module.AddComponent<Valve.Valve>()
				.Set("direction", global::Valve.Direction.CW)
				.Set("time", 3f);
		}

		/// <summary>A rotary switch whose knob, set half a turn off, is turned back to its mark.</summary>
		private static RotarySwitchMech.RotarySwitch RotarySwitchModule(GameObject level)
		{
			GameObject module = Child(level, "RotarySwitch", new Vector3(3f, -2f, 0f));
			module.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
			GameObject knob = Part(module, "Knob", Vector3.zero);
			// The product applies the 90-degree turn about z first, then the half turn about x.
			knob.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.right) * Quaternion.Euler(0f, 0f, 90f);
			knob.transform.localScale = Vector3.one * 2f;
			// m_workWithoutButtonOnStart is also true on the moving key and Bioshok modules.
			return module.AddComponent<RotarySwitchMech.RotarySwitch>()
				.Set("m_rotationObjects", new[] { knob.transform })
				.Set("m_workWithoutButtonOnStart", true);
		}

		/// <summary>A key in its slot, dragged along the slot from its start on the left to its end on the right.</summary>
		private static MovingKeyScript MovingKeyModule(GameObject level)
		{
			GameObject module = Child(level, "MovingKey", Vector3.zero);
			GameObject root = Child(module, "Root", Vector3.zero);
			// The slot, under Root, is stretched to 5 wide and 0.1 deep.
			Part(root, "Slot", new Vector3(0f, 0f, 1f)).transform.localScale = new Vector3(5f, 1f, 0.1f);
			GameObject keyRoot = Child(module, "KeyRoot", new Vector3(-2f, 0f, -1f));
			Part(keyRoot, "KeyView", Vector3.zero);
			// m_from equals the key root's starting position (-2, 0, -1), and m_to lies 4 units to
			// the right at (2, 0, -1).
			var key = module.AddComponent<MovingKeyObject>()
				.Set("m_keyMovingRoot", keyRoot)
				.Set("m_keyView", keyRoot.transform.Find("KeyView").gameObject)
				.Set("m_from", new Vector3(-2f, 0f, -1f))
				.Set("m_to", new Vector3(2f, 0f, -1f));
			GameObject rod = Child(module, "Rod", new Vector3(0f, 1f, 0f));
			Mesh(Child(rod, "Indicator", Vector3.zero));
			var halfCylinder = Mesh(Child(module, "HalfCylinder", new Vector3(0f, -1f, 0f)));
			// One rod with its Indicator child and one focus setting using the half cylinder; the
			// success threshold is 0.2 and rays use the default raycast layers.
			return module.AddComponent<MovingKeyScript>()
				.Set("root", root.transform)
				.Set("m_key", key)
				.Set("m_rods", new List<MovingKeyScript.Rod> { new MovingKeyScript.Rod { root = rod, indicator = rod.transform.Find("Indicator") } })
				.Set("m_focusSettings", new List<MovingKeyScript.FocusSettings> { new MovingKeyScript.FocusSettings { halfCylinder = halfCylinder } })
				.Set("m_successTreshold", 0.2f)
				.Set("rayLayer", (LayerMask)Physics.DefaultRaycastLayers)
				.Set("m_workWithoutButtonOnStart", true);
		}

		/// <summary>Four batteries to take out, with the fuse whose animation speeds up as they go.</summary>
		private static BatteryRemoveScript BatteryModule(GameObject level)
		{
			GameObject module = Child(level, "BatteryBox", new Vector3(-2f, 0f, 0f));
			GameObject batteries = Child(module, "Batteries", Vector3.zero);
			// Batteries stack one unit apart, from Battery0 at y 1.5 down to Battery3 at y -1.5,
			// each squashed to 0.8 in height.
			for (int i = 0; i < 4; i++)
				Part(batteries, "Battery" + i, new Vector3(0f, 1.5f - i, 0f)).transform.localScale = new Vector3(1f, 0.8f, 1f);
			GameObject fuse = Child(module, "Fuse", new Vector3(0f, 3f, 0f));
			fuse.AddComponent<Animator>();
			fuse.AddComponent<FuseAnimationControl>();
			return module.AddComponent<BatteryRemoveScript>()
				.Set("batteries", batteries)
				.Set("m_soundOnUse", "ButtonClick");
		}

		/// <summary>A panel held by two screws, each unscrewed by three quick taps.</summary>
		private static BlockingPanelScript BlockingPanelModule(GameObject level)
		{
			GameObject module = Child(level, "BlockingPanel", new Vector3(2f, 0f, 0f));
			GameObject screws = Child(module, "Screws", Vector3.zero);
			Part(screws, "PanelScrew0", new Vector3(0f, 1f, 0f));
			Part(screws, "PanelScrew1", new Vector3(0f, -1f, 0f));
			// The screw particles are a separate prefab, not a child of the panel.
			var particles = EngineHost.CreatePrefab("ScrewParticles");
			particles.AddComponent<ParticleSystem>();
			return module.AddComponent<BlockingPanelScript>()
				.Set("screws", screws)
				.Set("panel", Child(module, "Panel", Vector3.zero))
				.Set("tapsToUnscrew", 3)
				.Set("screwParticles", particles);
		}

		/// <summary>The pressure meter: its bar, filled by holding its button for three seconds.</summary>
		private static PressureMeterModule PressureMeterModule(GameObject level)
		{
			GameObject module = Child(level, "PressureMeter", Vector3.zero);
			GameObject bar = Child(module, "FillBar", new Vector3(0f, 1f, 0f));
			GameObject button = Part(module, "PressButton", new Vector3(0f, -1f, 0f));
			var press = button.AddComponent<ButtonPress>()
				.Set("normalState", Child(button, "Normal", Vector3.zero))
				.Set("pressedState", Inactive(button, "Pressed"));
			// The fill clip's length and totalHoldingTime are both 3 s.
			return module.AddComponent<PressureMeterModule>()
				.Set("labelText", Child(module, "Label", Vector3.zero).AddComponent<TextMeshPro>())
				.Set("fillBar", bar)
				.Set("fillBarAnimator", bar.AddComponent<Animator>())
				.Set("fillBarAnimationClip", new AnimationClip { length = 3f })
				.Set("completeIndicator", Inactive(module, "Complete"))
				.Set("button", press)
				.Set("totalHoldingTime", 3f);
		}

		/// <summary>The screen protector: peeled by a drag to the right, it comes off past half way.</summary>
		private static RemoveScreenProtector.ScreenProtector ScreenProtectorModule(GameObject level)
		{
			// A 3 by 2 part, 0.1 thick, with the narrower m_removingScale of (0.5, 2, 0.1). Once
			// removed it moves 5 up with linear easing; autoRemoveValue is 0.5.
			GameObject module = Part(level, "ScreenProtector", new Vector3(0f, 2f, 0f));
			module.transform.localScale = new Vector3(3f, 2f, 0.1f);
			return module.AddComponent<RemoveScreenProtector.ScreenProtector>()
				.Set("removeSettings", new RemoveScreenProtector.ScreenProtectorRemoveSettings { removeFactor = 0.005f, autoRemoveValue = 0.5f, animationSpeed = 2f })
				.Set("removedSettings", new RemoveScreenProtector.ScreenProtectorRemovedSettings { yOffset = 5f, speed = 0.5f, ease = DG.Tweening.Ease.Linear })
				.Set("m_removingScale", new Vector3(0.5f, 2f, 0.1f));
		}

		/// <summary>A cap held by two screws, each twisted out in three taps.</summary>
		private static ScrewsTwisting.CapScrews CapScrewsModule(GameObject level)
		{
			GameObject module = Child(level, "Cap", Vector3.zero);
			var screws = new List<ScrewsTwisting.ScrewTwist>();
			for (int i = 0; i < 2; i++)
			{
				// Screw 0 sits at x -1.5 and screw 1 at x 1.5. Each gets a 0.6-high capsule, a
				// mesh, a Rigidbody and three scrolls of 120 degrees at 0.2 s each, which make one
				// full 360-degree turn in 0.6 s.
				GameObject screw = Child(module, "CapScrew" + i, new Vector3(i == 0 ? -1.5f : 1.5f, 0f, 0f));
				var capsule = screw.AddComponent<CapsuleCollider>();
				capsule.height = 0.6f;
				screws.Add(screw.AddComponent<ScrewsTwisting.ScrewTwist>()
					.Set("_collider", capsule)
					.Set("_screwMeshRenderer", Mesh(screw))
					.Set("_rigidbody", screw.AddComponent<Rigidbody>())
					.Set("_scrollCount", 3)
					.Set("_timePerScroll", 0.2f)
					.Set("_rotationAnglePerScroll", 120f));
			}
			// needFall is true, and screws is the same list the loop just filled.
			return module.AddComponent<ScrewsTwisting.CapScrews>()
				.Set("needFall", true)
				.Set("screws", screws)
				.Set("m_soundOnUse", "ButtonClick");
		}

		/// <summary>
		/// Three tiles in a row on the tilemap: a straight one, a straight one standing across the row
		/// and the end, which opens to the left.
		/// </summary>
		private static Modules.Bioshok.Bioshok BioshokModule(GameObject level)
		{
			GameObject module = Child(level, "Bioshok", Vector3.zero);
			var tilemap = Child(module, "Tilemap", Vector3.zero).AddComponent<UnityEngine.Tilemaps.Tilemap>();
			var config = ScriptableObject.CreateInstance<BioshokConfig>()
				.Set("m_onMaterialGlow", new Material((Shader)null) { name = "Glow" })
				.Set("m_offMaterial", new Material((Shader)null) { name = "Off" })
				.Set("m_glowCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
			var tiles = new List<GameObject>();
			// Connection directions per tile, in tile order; each array goes to the tile with the
			// same index.
			Vector3Int[][] ends =
			{
				new[] { Vector3Int.left, Vector3Int.right },
				new[] { Vector3Int.up, Vector3Int.down },
				new[] { Vector3Int.left }
			};
			for (int i = 0; i < ends.Length; i++)
			{
				// Tiles occupy cells (1,2), (2,2) and (3,2); each tile object is placed at its
				// cell vector, and a fresh tile asset is set on the tilemap at that cell.
				var cell = new Vector3Int(1 + i, 2, 0);
				GameObject tile = Part(tilemap.gameObject, "Tile" + i, cell);
				var asset = ScriptableObject.CreateInstance<TileGameObject>();
				// Only index 2, the last, is End; the others are Usual.
				asset.Type = i == ends.Length - 1 ? Modules.Bioshok.Tile.PointType.End : Modules.Bioshok.Tile.PointType.Usual;
				tilemap.SetTile(cell, asset);
				// All tiles share one config, and with it one pair of materials and one glow
				// curve. Each tile has its own ParticleSystem as its connected effect, no periodic
				// effects, and a break range of 1 to 2.
				tile.AddComponent<Modules.Bioshok.Tile>()
					.Set("m_connectNeighborhoods", ends[i])
					.Set("m_targetRendereres", new Renderer[] { Mesh(tile) })
					.Set("m_config", config)
					.Set("m_connectedEffects", new[] { tile.AddComponent<ParticleSystem>() })
					.Set("m_periodicEffects", new ParticleSystem[0])
					.Set("m_periodicEffectsPlayBreak", new Vector2(1f, 2f));
				tiles.Add(tile);
			}
			return module.AddComponent<Modules.Bioshok.Bioshok>()
				.Set("m_tilemap", tilemap)
				.Set("m_config", config)
				.Set("m_workWithoutButtonOnStart", true)
				.Set("m_interactObjects", tiles.ToArray());
		}

		/// <summary>
		/// Three by three cells on the tilemap, named Dot and their column and row: a red generator at each end of
		/// the top row, a blue one at each end of the bottom row and plain cells between; the zoom button above them.
		/// </summary>
		private static Modules.Dots.Dots DotsModule(GameObject level)
		{
			GameObject module = Child(level, "Dots", new Vector3(-1.5f, -1.5f, 0f));
			var tilemap = Child(module, "Tilemap", Vector3.zero).AddComponent<UnityEngine.Tilemaps.Tilemap>();
			// Nine cells, x and y each from 0 to 2, each with a plain tilemap Tile asset.
			for (int x = 0; x < 3; x++)
			{
				for (int y = 0; y < 3; y++)
				{
					var cell = new Vector3Int(x, y, 0);
					tilemap.SetTile(cell, ScriptableObject.CreateInstance<UnityEngine.Tilemaps.Tile>());
					// Objects sit at cell centers (x + 0.5, y + 0.5) and are named Dot with x then
					// y, so Dot21 is column 2, row 1.
					GameObject tile = Part(tilemap.gameObject, "Dot" + x + y, new Vector3(x + 0.5f, y + 0.5f, 0f));
					// A cell in the middle column or middle row is white; the remaining corners
					// are red on row 2 and blue on row 0, so (0,2) is red, (2,0) is blue and (1,0)
					// is white.
					Color color = x == 1 || y == 1 ? Color.white : y == 2 ? Color.red : Color.blue;
					tile.AddComponent<Module.Dots.Tile>()
						.Set("m_generator", new Module.Dots.TileGenerator { Color = color })
						.Set("m_pathParent", Child(tile, "Path", Vector3.zero).transform);
				}
			}
			// The zoom button sits at x 1.5, centered over the grid's 0-to-3 span, and at y 3.8,
			// above its top row.
			return module.AddComponent<Modules.Dots.Dots>()
				.Set("m_tilemap", tilemap)
				.Set("m_zoomButton", Part(module, "ZoomButton", new Vector3(1.5f, 3.8f, 0f)));
		}
	}
}
