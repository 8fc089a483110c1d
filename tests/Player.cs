using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Starts the game as the start does, on a data folder of its own, and reaches into the scene.
	/// </summary>
	public static class Player
	{
		public static string NewDataFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>Starts the game on the given data folder (a new one by default) and runs until its modules are loaded.</summary>
		public static void Start(string dataFolder = null)
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataFolder ?? NewDataFolder());
			global::Start.Program.Boot();
			bool loaded = false;
			Object.FindObjectOfType<LoadingController>().OnLoadCompleteEvent += () => loaded = true;
			Assert.True(EngineHost.RunUntil(() => loaded, 30f), "the modules did not load");
		}

		/// <summary>
		/// Starts the game and plays the level of the number: the player picks it on the marketing panel (the level
		/// typed, its button, reload, close), then plays it from the menu.
		/// </summary>
		public static List<ModuleClass> PlayLevel(int level)
		{
			Start();
			PickLevel(level);
			return PlayFromMenu();
		}

		/// <summary>On the menu, the player picks the level of the number on the marketing panel: the level typed, its button, reload, close.</summary>
		public static void PickLevel(int level)
		{
			var menu = Object.FindObjectOfType<MenuScreen>();
			Assert.True(EngineHost.RunUntil(() => menu.mainScreen.activeSelf, 5f), "the menu did not show");
			EngineHost.ClickGui("Marketing DevUI");
			EngineHost.RunFrames(2);
			EngineHost.TypeGui(level.ToString());
			foreach (string button in new[] { "Level (" + level + ")", "reload", "close" })
			{
				EngineHost.Frame();
				EngineHost.ClickGui(button);
				EngineHost.RunFrames(2);
			}
		}

		/// <summary>
		/// The player presses play on the menu and on the lobby it opens, and taps the ready window: the level's bomb
		/// is started and its solved modules are listed. The player may look at the lobby for a while before its play.
		/// </summary>
		public static List<ModuleClass> PlayFromMenu(float lobbyWait = 0f)
		{
			var menu = Object.FindObjectOfType<MenuScreen>();
			Assert.True(EngineHost.RunUntil(() => menu.mainScreen.activeSelf, 5f), "the menu did not show");
			menu.playButton.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
			EngineHost.Frame();
			EngineHost.RunFor(lobbyWait);
			Object.FindObjectsOfType<UnityEngine.UI.Button>().FirstOrDefault(b => b.name == "PlayButton" && b.transform.parent.name == "LobbyScreen")?.onClick.Invoke();
			EngineHost.Frame();
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
			var solved = new List<ModuleClass>();
			BombGameManager.instance.CurrentBomb.OnModuleCompleted += (bomb, module) => solved.Add(module);
			return solved;
		}

		/// <summary>
		/// The ads proxy keeps its cooldown in static state, which a new process starts without; an ad of an earlier
		/// start in this process is stamped with that start's clock.
		/// </summary>
		public static void ClearAdsCooldown() => typeof(RaldetraAdsManagerProxy)
			.GetProperty("LastShowingTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
			.SetValue(null, float.NegativeInfinity);

		/// <summary>Where the part is seen on the screen.</summary>
		public static Vector2 OnScreen(GameObject part) => Camera.main.WorldToScreenPoint(part.transform.position);

		/// <summary>The player drags the part with one finger to the world point and lets it go.</summary>
		public static void Drag(GameObject part, Vector3 to)
		{
			LeanFinger finger = LeanTouch.Down(0, OnScreen(part));
			EngineHost.Frame();
			LeanTouch.Move(finger, Camera.main.WorldToScreenPoint(to));
			EngineHost.Frame();
			LeanTouch.Up(finger, false);
			EngineHost.RunFor(1f);
		}

		public static DiContainer Container => Object.FindObjectOfType<SceneContext>().Container;

		public static T Resolve<T>() => Container.Resolve<T>();

		public static T Field<T>(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				var field = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
				if (field != null)
					return (T)field.GetValue(target);
			}
			throw new ArgumentException(name);
		}
	}
}
