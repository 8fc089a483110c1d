/*
 * Plays the wire level through simulated touches and checks each of its modules. xUnit builds a
 * new test object per test, so the m_solved initializer starts a fresh level every time. Module
 * returns the bomb's first module of a type, Part finds a child object by name, and TapOn taps
 * where a part is seen. Each test ends by checking that the engine recorded no exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using Xunit;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.Wires
{
	/// <summary>The player plays the wire level: its bomb's modules start and are solved with the finger.</summary>
	public class WireTests
	{
		private static BombInfo Bomb => BombGameManager.instance.CurrentBomb;

		/// <summary>
		/// The level number is the wire level's index in StartScene.Levels plus one, so an index of
		/// 2 plays level 3. The returned list is where tests look for modules reported solved.
		/// </summary>
		private readonly List<ModuleClass> m_solved = Player.PlayLevel(System.Array.IndexOf(Levels, WiresLevel.Name) + 1);

		private static T Module<T>() where T : ModuleClass => Bomb.GetComponentInChildren<T>();

		/// <summary>
		/// The true argument includes inactive objects, so hidden parts such as WireCut are still
		/// found. First throws when no part has the name, which fails the test at once.
		/// </summary>
		private static GameObject Part(string name) => Bomb.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;


		/// <summary>The player taps where the part is seen on the screen.</summary>
		private static void TapOn(GameObject part) => LeanTouch.Tap(Player.OnScreen(part));

		[Fact]
		public void TappingTheWireCutsItAndCompletesTheModule()
		{
			var wire = Module<WireScript>();
			TapOn(Part("WireWhole"));

			Assert.False(Part("WireWhole").activeSelf);
			Assert.True(Part("WireCut").activeSelf);
			Assert.True(wire.IsCompleted);
			Assert.Contains(wire, m_solved);
			Assert.Equal(new Color(1f, 0f, 0f), wire.GetColor());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TappingTheConnectableWireDissolvesItLightsItsColourAndCompletes()
		{
			var wire = Module<ConnectableWireScript>();
			// The material is taken before the tap and read after a second of frames, by which
			// time the dissolve has reached its end value.
			Material material = Part("ConnectableWireWhole").GetComponent<MeshRenderer>().material;
			TapOn(Part("ConnectableWireWhole"));
			EngineHost.RunFor(1f);

			Assert.Equal(-100f, material.GetFloat("_DissolveSliderCenter"), 3);
			Assert.Equal(wire.color, material.GetColor("_DissolveColor"));
			var light = wire.GetComponentInChildren<Light>();
			Assert.Equal(wire.color, light.color);
			Assert.Equal(2f, light.intensity);
			Assert.True(wire.GetComponentInChildren<ParticleSystem>().isPlaying);
			Assert.True(wire.IsCompleted);
			Assert.Contains(wire, m_solved);
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void EachPlugDraggedToItsSocketGoesInWithinItsRopeElseBackAndAllInCompleteTheModule()
		{
			var module = Module<Mechanics.ConnectAPlug.FixedPlugs.FixedPlugs>();
			GameObject plug0 = Part("Plug0"), plug1 = Part("Plug1");
			Vector3 start1 = plug1.transform.position;

			// Let go above plug 0's spot, far from its own socket, plug 1 ends back at its start.
			Player.Drag(plug1, Part("Plug0").transform.position + Vector3.up * 0.6f);
			Assert.Equal(start1, plug1.transform.position);
			// Held down and moved 1.3 right of Socket1, plug 1 is kept 4.6 from Rope1 instead of
			// following the finger. Let go there rather than on the socket, it returns to its
			// start within a second.
			LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(plug1));
			LeanTouch.Move(finger, Camera.main.WorldToScreenPoint(Part("Socket1").transform.position + Vector3.right * 1.3f));
			Assert.Equal(4.6f, (plug1.transform.position - Part("Rope1").transform.position).magnitude, 3);
			LeanTouch.Up(finger, false);
			EngineHost.RunFor(1f);
			Assert.Equal(start1, plug1.transform.position);
			Assert.False(plug1.GetComponent<FixedPlug>().IsInserted);

			// Plug 0 snaps to its socket's exact position, yet the module waits until plug 1 is
			// inserted too.
			Player.Drag(plug0, Part("Socket0").transform.position);
			Assert.True(plug0.GetComponent<FixedPlug>().IsInserted);
			Assert.Equal(Part("Socket0").transform.position, plug0.transform.position);
			Assert.False(module.IsCompleted);

			Player.Drag(plug1, Part("Socket1").transform.position);
			Assert.True(plug1.GetComponent<FixedPlug>().IsInserted);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, m_solved);
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void PlugsDraggedIntoEmptySlotsLightTheirCablesWhenMatchedAndCompleteWhenAllMatch()
		{
			var module = Module<MatchCables.MatchCables>();
			var cables = module.GetComponentsInChildren<MatchCables.Cable>();
			Assert.True(Part("Slot0").activeInHierarchy);

			// The finger grabs the plug's mesh, while CableAPlug is the object parented to the
			// slot. Slot1 lights cable 0, so it is cable A's matching slot.
			Player.Drag(Part("CableAPlugMesh"), Part("Slot1").transform.position);
			Assert.Same(Part("Slot1").transform, Part("CableAPlug").transform.parent);
			Assert.True(cables[0].Light.IsActive);
			Assert.False(cables[1].Light.IsActive);
			Assert.False(module.IsCompleted);

			// Dropped on the first cable's plug, the plug goes into the nearest empty slot in sight.
			Player.Drag(Part("CableBPlugMesh"), Part("Slot1").transform.position);
			Assert.Same(Part("Slot2").transform, Part("CableBPlug").transform.parent);
			Assert.True(cables[1].Light.IsActive);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, m_solved);
			EngineHost.RunFor(3f);
			Assert.False(Part("Slot0").activeInHierarchy);
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void APlugGoesIntoTheSlotItIsDroppedOnElseIntoTheNearestEmptySlotInSightElseStaysOut()
		{
			var module = Module<MatchCables.MatchCables>();
			var cables = module.GetComponentsInChildren<MatchCables.Cable>();

			// Let go over nothing, the plug goes into the nearest empty slot in sight.
			Player.Drag(Part("CableBPlugMesh"), Part("Slot3").transform.position + Vector3.right * 2f);
			Assert.Same(Part("Slot2").transform, Part("CableBPlug").transform.parent);
			Assert.True(cables[1].Light.IsActive);

			// Dropped on the last slot, past the nearer empty one, the plug goes into the last.
			Player.Drag(Part("CableAPlugMesh"), Part("Slot3").transform.position);
			Assert.Same(Part("Slot3").transform, Part("CableAPlug").transform.parent);
			// Slot3 is not cable A's match, so cable 0's light goes off.
			Assert.False(cables[0].Light.IsActive);

			// From the last slot no empty slot is in sight: dragged over and let go on the other plug, the plug stays out.
			Player.Drag(Part("CableAPlugMesh"), Part("CableBPlugMesh").transform.position);
			// Left out, the plug holds no slot, and with one plug out the module stays incomplete.
			Assert.Null(Part("CableAPlug").GetComponent<MatchCables.Plug>().Slot);
			Assert.False(module.IsCompleted);

			// Slot1 is cable A's match and cable B still sits in Slot2, so the module completes.
			Player.Drag(Part("CableAPlugMesh"), Part("Slot1").transform.position);
			Assert.Same(Part("Slot1").transform, Part("CableAPlug").transform.parent);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, m_solved);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AnimationTriggersPlayOnModuleStartFingerDownOrTapAsTheirTypeSaysOutsideTheModulesToSolve()
		{
			// The level asks each of its five modules (the wire, the connectable wire, the plugs, the cables and the drawn wires).
			Assert.Equal(5, Object.FindObjectOfType<GameScreen>().ModulesLeft);
			Assert.True(Part("AnimationByAnimation").GetComponent<Animation>().isPlaying);
			Assert.True(Part("Glow").GetComponent<Light>().enabled);

			var animators = Module<AnimationBy.AnimationByAnimators>();
			// A finger down and up that is not a tap fires no trigger on this module; the tap that
			// follows fires Dance.
			LeanTouch.Up(LeanTouch.Down(0, Player.OnScreen(Part("AnimationByAnimatorsPart"))), false);
			Assert.Empty(animators.GetComponent<Animator>().Triggers);
			TapOn(Part("AnimationByAnimatorsPart"));
			Assert.Equal(new[] { "Dance" }, animators.GetComponent<Animator>().Triggers);
			// The completed count rises only after the Dance animation has had 0.6 seconds of
			// frames.
			Assert.Equal(0, Player.Field<int>(animators, "countCompletedAnimations"));
			EngineHost.RunFor(0.6f);
			Assert.Equal(1, Player.Field<int>(animators, "countCompletedAnimations"));

			int events = 0;
			// A listener on the module's private onPlay event counts its plays. A finger down
			// plays it once, and a tap on the other module's part leaves the count at one.
			Player.Field<UnityEngine.Events.UnityEvent>(Module<AnimationBy.AnimationByEvent>(), "onPlay").AddListener(() => events++);
			LeanTouch.Up(LeanTouch.Down(0, Player.OnScreen(Part("AnimationByEventPart"))), false);
			Assert.Equal(1, events);
			TapOn(Part("AnimationByAnimatorsPart"));
			Assert.Equal(1, events);

			Assert.True(Part("Door").activeSelf);
			TapOn(Part("AnimationByGameObjectsPart"));
			Assert.False(Part("Door").activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void DrawnWiresJoinTheirDotsHideTheirRivalsResetOnCollisionOrClickAndCompleteTheModule()
		{
			var module = Module<Mechanics.DrawLightUp.DrawLightUp>();
			Mechanics.DrawLightUp.ColorWireDrawing Wire(string name) => Part(name).GetComponent<Mechanics.DrawLightUp.ColorWireDrawing>();
			// Drawn counts the points in a wire's drawn mesh: more than two means a line was
			// drawn, zero means it was cleared.
			int Drawn(string name) => Part(name + "Mesh").GetComponent<Module.ColorMeshDrawing>().Points.Count;

			Player.Drag(Part("RedWireStart"), Part("RedWireEnd").transform.position);
			Assert.True(Wire("RedWire").IsConnected);
			Assert.True(Drawn("RedWire") > 2);
			Assert.False(Part("RivalWire").activeSelf);
			Assert.True(Part("BlueWire").activeSelf);
			Assert.False(module.IsCompleted);

			// A blue line one unit long ends short of BlueWireEnd, so it stays unconnected.
			Player.Drag(Part("BlueWireStart"), Part("BlueWireStart").transform.position + Vector3.right);
			Assert.False(Wire("BlueWire").IsConnected);
			Assert.True(Drawn("BlueWire") > 2);
			// A tap on the centre of the red wire's collider clears the unfinished blue line after
			// one frame.
			LeanTouch.Tap(Camera.main.WorldToScreenPoint(Part("RedWireMesh").GetComponent<Collider>().bounds.center));
			EngineHost.Frame();
			Assert.Equal(0, Drawn("BlueWire"));

			// A wire drawn across another collides with it and is reset.
			Player.Drag(Part("BlueWireStart"), Part("BlueWireStart").transform.position + Vector3.up);
			Assert.Equal(0, Drawn("BlueWire"));

			// Blue drawn to its own end connects; with red already connected, that completes the
			// module.
			Player.Drag(Part("BlueWireStart"), Part("BlueWireEnd").transform.position);
			Assert.True(Wire("BlueWire").IsConnected);
			Assert.True(module.IsCompleted);
			Assert.Contains(module, m_solved);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
