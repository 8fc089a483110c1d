using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The wire and plug level: a bomb whose one sequence holds the wire and plug modules, laid out before
	/// the game camera, as the level's prefab holds them.
	/// </summary>
	public static partial class StartScene
	{
		public static class WiresLevel
		{
			public const string Name = "Level_Wires";
			public const string Wire = "WireModule";
			public const string ConnectableWire = "ConnectableWireModule";
			public const string FixedPlugs = "FixedPlugsModule";
			public const string MatchCables = "MatchCablesModule";
			public const string DrawLightUp = "DrawLightUpModule";
			/// <summary>The layer of what a drawn wire may not pass through.</summary>
			public const int WireObstacleLayer = 15;
			/// <summary>The layer of the parts the cables' plugs are picked and dropped on.</summary>
			public const int InteractiveLayer = 14;
			/// <summary>The layer of the surface the plugs are dragged over.</summary>
			public const int DragLayer = 13;
		}

		/// <summary>The wire level's prefab, the last level's bomb, with the drawing settings its wires read.</summary>
		private static void WiresLevelPrefab()
		{
			EngineHost.LayerNames[WiresLevel.InteractiveLayer] = "Interactive";
			var gameplay = ScriptableObject.CreateInstance<Module.GameplayConfigsV2>();
			gameplay.name = nameof(Module.GameplayConfigsV2);
			gameplay.DrawingSettings.Mask = 1 << WiresLevel.WireObstacleLayer;
			EngineHost.RegisterResource(nameof(Module.GameplayConfigsV2), gameplay);
			GameObject level = EngineHost.CreatePrefab(WiresLevel.Name);
			level.layer = 9;
			var modules = new List<ModuleClass>
			{
				WireModule(Child(level, WiresLevel.Wire, new Vector3(-1.5f, 3.5f, 0f))),
				ConnectableWireModule(Child(level, WiresLevel.ConnectableWire, new Vector3(1.5f, 3.5f, 0f))),
				FixedPlugsModule(Child(level, WiresLevel.FixedPlugs, new Vector3(0f, 1.5f, 0f))),
				MatchCablesModule(Child(level, WiresLevel.MatchCables, Vector3.zero)),
				DrawLightUpModule(Child(level, WiresLevel.DrawLightUp, new Vector3(0f, -4.6f, 0f)))
			};
			modules.AddRange(AnimationTriggers(Child(level, "AnimationTriggers", new Vector3(0f, -2f, 0f))));

			level.AddComponent<BombInfo>()
				.Set("m_moduleSequences", new[] { new BombInfo.ModuleSequence().Set("m_modules", modules.ToArray()) })
				.Set("m_badModules", new ModuleClass[] { Child(level, BombLevel.BadModule, new Vector3(0f, -4f, 0f)).AddComponent<TimerModule>().Set("time", 5f) })
				.Set("m_neutralModules", new ModuleClass[] { Child(level, BombLevel.NeutralModule, new Vector3(0f, 4f, 0f)).AddComponent<TimerModule>().Set("time", 5f) })
				.Set("_goalText", BombLevel.GoalText)
				.Set("_startShowTime", 60f)
				.Set("m_bombAnimator", level.AddComponent<Animator>())
				.Set("m_endAnimator", level.AddComponent<Animator>());
			ModuleLevels.Prefabs[WiresLevel.Name] = level;
		}

		private static Material DissolveMaterial()
		{
			var material = new Material((Shader)null) { name = "Dissolve" };
			material.SetFloat("_DissolveSliderCenter", 100f);
			return material;
		}

		/// <summary>A wire to cut: the whole wire is tapped, the cut one shows after.</summary>
		private static ModuleClass WireModule(GameObject module)
		{
			GameObject whole = Part(module, "WireWhole", Vector3.zero);
			whole.transform.localScale = new Vector3(2f, 0.3f, 0.3f);
			GameObject cut = Child(module, "WireCut", Vector3.zero);
			cut.SetActive(false);
			var wire = module.AddComponent<WireScript>()
				.Set("normalVersionMesh", whole)
				.Set("cutVersionMesh", cut)
				.Set("m_soundOnComplete", "sound_5")
				.Set("m_soundOnUse", "ButtonClick");
			wire.color = new Color(1f, 0f, 0f);
			wire.colorName = "Red";
			return wire;
		}

		/// <summary>A wire to connect: its dissolving mesh, the light it colours and its touch particles.</summary>
		private static ModuleClass ConnectableWireModule(GameObject module)
		{
			GameObject whole = Part(module, "ConnectableWireWhole", Vector3.zero);
			whole.transform.localScale = new Vector3(2f, 0.3f, 0.3f);
			whole.AddComponent<MeshRenderer>().materials = new[] { DissolveMaterial() };
			GameObject connected = Part(module, "ConnectableWireConnected", new Vector3(0f, -0.5f, 0f));
			connected.transform.localScale = new Vector3(2f, 0.3f, 0.3f);
			connected.AddComponent<MeshRenderer>().materials = new[] { DissolveMaterial() };
			var wire = module.AddComponent<ConnectableWireScript>()
				.Set("_normalVersionMesh", whole)
				.Set("_connectedVersionMesh", connected)
				.Set("touchParticles", Child(module, "TouchParticles", Vector3.zero).AddComponent<ParticleSystem>())
				.Set("Light", Child(module, "Light", new Vector3(0f, 0f, -1f)).AddComponent<Light>())
				.Set("m_soundOnComplete", "sound_5");
			wire.color = new Color(0f, 0f, 1f);
			return wire;
		}

		/// <summary>
		/// Two plugs on ropes fixed at the left, each with its socket on the right, over the surface they
		/// are dragged on; the lower plug's rope is too short to be pulled past its socket.
		/// </summary>
		private static ModuleClass FixedPlugsModule(GameObject module)
		{
			GameObject surface = Child(module, "PlugSurface", new Vector3(0f, 0f, 0.5f));
			surface.layer = WiresLevel.DragLayer;
			surface.AddComponent<BoxCollider>().size = new Vector3(6f, 2f, 0.1f);

			var plugs = new List<FixedPlug>();
			for (int i = 0; i < 2; i++)
			{
				float y = i == 0 ? 0.6f : -0.6f;
				GameObject rope = Child(module, "Rope" + i, new Vector3(-2.5f, y, 0f));
				GameObject socket = Child(module, "Socket" + i, new Vector3(1.5f, y, 0f));
				Transform point = Child(socket, "ConnectablePoint", Vector3.zero).transform;
				GameObject plug = Part(module, "Plug" + i, new Vector3(-1.5f, y, 0f));
				plug.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
				plugs.Add(plug.AddComponent<FixedPlug>()
					.Set("m_fixedSocket", socket.AddComponent<Mechanics.ConnectAPlug.FixedPlugs.FixedSocket>().Set("_connectablePoint", point))
					.Set("m_optionalWire", rope.AddComponent<Obi.ObiRope>())
					.Set("m_maxLength", i == 0 ? 5f : 4.6f));
			}
			return module.AddComponent<Mechanics.ConnectAPlug.FixedPlugs.FixedPlugs>()
				.Set("m_fixedPlugs", plugs)
				.Set("m_plugDragSettings", new Mechanics.ConnectAPlug.FixedPlugs.PlugDragSettings { layerMask = 1 << WiresLevel.DragLayer, speed = 60f, backRotationSpeed = 60f, upMultiple = 0.2f })
				.Set("m_plugInsertSettings", new Mechanics.ConnectAPlug.FixedPlugs.PlugInsertSettings { animTime = 0.3f, timeToResetEnabled = 0.5f })
				.Set("m_workWithoutButtonOnStart", true)
				.Set("m_soundOnComplete", "sound_5");
		}
	
		/// <summary>
		/// Four slots in a row on the ground line; the first cable's plug starts in the first slot and
		/// matches in the second, the second cable's starts in the last and matches in the third.
		/// </summary>
		private static ModuleClass MatchCablesModule(GameObject module)
		{
			var slots = new MatchCables.Slot[4];
			for (int i = 0; i < slots.Length; i++)
			{
				GameObject slot = Part(module, "Slot" + i, new Vector3(-2f + 4f / 3f * i, 0f, 0f));
				slot.layer = WiresLevel.InteractiveLayer;
				slot.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.2f);
				slots[i] = slot.AddComponent<MatchCables.Slot>();
			}
			MatchCables.Cable Cable(string name, MatchCables.Slot start, MatchCables.Slot target)
			{
				GameObject plug = Child(start.gameObject, name + "Plug", Vector3.zero);
				GameObject mesh = Part(plug, name + "PlugMesh", new Vector3(0f, 0f, -0.3f));
				mesh.layer = WiresLevel.InteractiveLayer;
				mesh.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
				var settings = new MatchCables.PlugSettings { movementSpeed = 1f, plugSpeed = 0.2f, unplugSpeed = 0.2f, unplugOffset = new Vector3(0f, 0f, -0.3f) };
				GameObject light = Child(module, name + "Light", target.transform.localPosition + new Vector3(0f, 0.7f, 0f));
				return Child(module, name, Vector3.zero).AddComponent<MatchCables.Cable>()
					.Set("plugs", new[] { plug.AddComponent<MatchCables.Plug>().Set("mesh", mesh).Set("settings", settings) })
					.Set("targetSlots", new[] { target })
					.Set("light", light.AddComponent<MatchCables.Light>());
			}
			Cable("CableA", slots[0], slots[1]);
			Cable("CableB", slots[3], slots[2]);
			return module.AddComponent<MatchCables.MatchCables>()
				.Set("stand", Child(module, "Stand", Vector3.zero))
				.Set("m_workWithoutButtonOnStart", true)
				.Set("m_soundOnComplete", "sound_5");
		}
	
		/// <summary>
		/// The level's animation triggers, in a row, each on its part: a clip played at the module's start,
		/// an animator's trigger on a tap, an event on a finger down, objects toggled on a tap and
		/// components enabled at the start.
		/// </summary>
		private static IEnumerable<ModuleClass> AnimationTriggers(GameObject row)
		{
			GameObject Trigger(string name, float x)
			{
				GameObject trigger = Child(row, name, new Vector3(x, 0f, 0f));
				Part(trigger, name + "Part", Vector3.zero).transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				return trigger;
			}

			GameObject byAnimation = Trigger("AnimationByAnimation", -2.4f);
			var animation = byAnimation.AddComponent<Animation>();
			animation.AddClip(new AnimationClip { name = "Open", length = 1f }, "Open");
			yield return byAnimation.AddComponent<AnimationBy.AnimationByAnimation>()
				.Set("type", AnimationBy.AnimationBy.Type.StartModule)
				.Set("_animation", animation)
				.Set("_animName", "Open");

			GameObject byAnimators = Trigger("AnimationByAnimators", -1.2f);
			var animator = byAnimators.AddComponent<Animator>();
			animator.StateLengths["Dance"] = 0.5f;
			animator.Behaviours.Add(ScriptableObject.CreateInstance<AnimationBy.PlayAnimation>().Set("tag", "Dance"));
			var settingsType = typeof(AnimationBy.AnimationByAnimators).GetNestedType("AnimatorSettings", System.Reflection.BindingFlags.NonPublic);
			var settings = System.Array.CreateInstance(settingsType, 1);
			settings.SetValue(System.Activator.CreateInstance(settingsType).Set("animator", animator).Set("trigger", "Dance"), 0);
			yield return byAnimators.AddComponent<AnimationBy.AnimationByAnimators>()
				.Set("type", AnimationBy.AnimationBy.Type.FingerTap)
				.Set("animators", settings);

			GameObject byEvent = Trigger("AnimationByEvent", 0f);
			yield return byEvent.AddComponent<AnimationBy.AnimationByEvent>()
				.Set("type", AnimationBy.AnimationBy.Type.FingerDown)
				.Set("onPlay", new UnityEngine.Events.UnityEvent());

			GameObject byObjects = Trigger("AnimationByGameObjects", 1.2f);
			GameObject door = Child(byObjects, "Door", new Vector3(0f, 0.6f, 0f));
			yield return byObjects.AddComponent<AnimationBy.AnimationByGameObjects>()
				.Set("type", AnimationBy.AnimationBy.Type.FingerTap)
				.Set("gameObjects", new[] { door });

			GameObject byComponents = Trigger("AnimationByComponents", 2.4f);
			var glow = Child(byComponents, "Glow", Vector3.zero).AddComponent<Light>();
			glow.enabled = false;
			yield return byComponents.AddComponent<AnimationBy.AnimationByComponents>()
				.Set("type", AnimationBy.AnimationBy.Type.StartModule)
				.Set("components", new Behaviour[] { glow });
		}
	
		/// <summary>
		/// Three wires to draw over a surface, each from its start dot to its end dot: two red rivals and a
		/// blue one linked to the first red.
		/// </summary>
		private static ModuleClass DrawLightUpModule(GameObject module)
		{
			GameObject surface = Part(module, "DrawSurface", new Vector3(0f, 0f, 0.5f));
			surface.GetComponent<BoxCollider>().size = new Vector3(6f, 1.4f, 0.1f);
			Mechanics.DrawLightUp.ColorWireDrawing Wire(string name, Vector3 start, Vector3 end, Color color)
			{
				// The drawn wire is a body whose collider is its mesh, empty until drawn; its dots are its own colliders.
				GameObject mesh = Child(module, name + "Mesh", Vector3.zero);
				mesh.AddComponent<MeshCollider>().sharedMesh = mesh.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds() };
				GameObject startDot = Part(mesh, name + "Start", start);
				startDot.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				GameObject endDot = Part(mesh, name + "End", end);
				endDot.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				mesh.AddComponent<MeshClickListener>();
				var collisions = mesh.AddComponent<Mechanics.DrawLightUp.MeshCollisionListener>().Set("m_rigidbody", mesh.AddComponent<Rigidbody>());
				return Child(module, name, start).AddComponent<Mechanics.DrawLightUp.ColorWireDrawing>()
					.Set("m_meshDrawer", mesh.AddComponent<Module.ColorMeshDrawing>())
					.Set("m_meshCollisionListener", collisions)
					.Set("m_pointsMeshRenderer", new MeshRenderer[0])
					.Set("particleSystems", new[] { Child(module, name + "Sparks", end).AddComponent<ParticleSystem>() })
					.Set("m_plugStartMesh", startDot.AddComponent<MeshRenderer>().Set("m_Materials", new[] { new Material((Shader)null) }))
					.Set("m_plugEndMesh", endDot.AddComponent<MeshRenderer>().Set("m_Materials", new[] { new Material((Shader)null) }))
					.Set("m_lineStart", startDot.transform)
					.Set("m_lineEnd", endDot.transform)
					.Set("m_color", color)
					.Set("_wireDrawingSettings", new Mechanics.SandBox.WireDrawingTrajectory.WireDrawingSettings { Distance = 0.25f });
			}
			var red = new Color(1f, 0f, 0f);
			var first = Wire("RedWire", new Vector3(-2.5f, 0.3f, 0f), new Vector3(-0.5f, 0.3f, 0f), red);
			var rival = Wire("RivalWire", new Vector3(0.5f, 0.3f, 0f), new Vector3(2.5f, 0.3f, 0f), red);
			var blue = Wire("BlueWire", new Vector3(-2.5f, -0.4f, 0f), new Vector3(-0.5f, -0.4f, 0f), new Color(0f, 0f, 1f));
			first.Set("m_connectedWires", new List<Mechanics.DrawLightUp.ColorWireDrawing> { blue });
			return module.AddComponent<Mechanics.DrawLightUp.DrawLightUp>()
				.Set("m_wireDrawings", new List<Mechanics.DrawLightUp.ColorWireDrawing> { first, rival, blue })
				.Set("m_workWithoutButtonOnStart", true)
				.Set("m_soundOnComplete", "sound_5");
		}
	}
}
