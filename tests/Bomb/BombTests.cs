/*
 * Plays the level's bomb in the game scene: starting its modules, taps and feedback, failing,
 * tools, blinking, bonus level numbers and Ikea part placement. Bomb finds the scene's BombInfo,
 * and Resolve uses the container of the game scene's SceneContext, where the bomb game's bindings
 * live. Part finds a part by name among the bomb's children, inactive ones included, and TapOn
 * taps the screen point where the main camera sees that part.
 */
using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using Model.User;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.Bomb
{
	public class BombTests
	{
		private static BombInfo Bomb => Object.FindObjectOfType<BombInfo>();

		/// <summary>The game starts and loads its game scene with the level's bomb.</summary>
		private static void StartGame()
		{
			Player.Start();
			// The scene loads over frames, so the wait is capped at 5 s and fails the test with a
			// message if it does not load.
			Assert.True(EngineHost.RunUntil(() => Bomb != null, 5f), "the game scene did not load");
		}

		/// <summary>The game scene's container, where the bomb game installer binds.</summary>
		private static T Resolve<T>() => Object.FindObjectsOfType<Zenject.SceneContext>().Single(c => c.gameObject.scene.name == BombScene).Container.Resolve<T>();

		private static ButtonModuleScript Panel => Bomb.GetComponentInChildren<ButtonModuleScript>();

		private static Numpad.Numpad Numpad => Bomb.GetComponentInChildren<Numpad.Numpad>();

		private static GameObject Part(string name) => Bomb.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;

		/// <summary>The player taps where the part is seen on the screen.</summary>
		private static void TapOn(GameObject part) => LeanTouch.Tap(Camera.main.WorldToScreenPoint(part.transform.position));

		/// <summary>The player taps the panel's button through its three states; it completes a moment after.</summary>
		private static void SolvePanel()
		{
			for (int tap = 0; tap < 3; tap++)
				TapOn(Part(BombLevel.PanelModule));
			EngineHost.RunFor(1f);
		}

		private static string LastSound() => Player.Field<AudioSource>(Player.Resolve<AudioManager>(), "soundSource").PlayedOneShots.LastOrDefault()?.name;

		[Fact]
		public void BombStartsItsFirstSequenceSetsItsGoalAndSaysWhetherItMayRotate()
		{
			StartGame();

			// The panel does not start before play. Playing starts it as the first sequence; the
			// numpad belongs to a later sequence, so its pads stay hidden.
			Assert.False(Panel.IsStarted);
			Player.PlayFromMenu();
			Assert.True(Panel.IsStarted && Panel.IsModuleActive);
			Assert.False(Numpad.IsStarted);
			Assert.False(Part("Pad0").activeInHierarchy);

			var goal = Object.FindObjectOfType<LevelGoalUI>();
			Assert.Equal(BombLevel.GoalText, goal.GetComponentInChildren<TMP_Text>().text);
			Assert.Equal("GoalIcon", goal.GetComponentInChildren<Image>().sprite.name);

			// This bomb reports that it may rotate.
			Assert.True(Bomb.CanRotate());
		}

		[Fact]
		public void TapReachesTheModuleUnderTheFingerWhileItIsActive()
		{
			StartGame();
			GameObject button = Part(BombLevel.PanelModule);

			// A tap before play does nothing; after play the same tap moves the button to State1.
			TapOn(button);
			Assert.False(Part("State1").activeSelf);

			Player.PlayFromMenu();
			TapOn(button);
			Assert.True(Part("State1").activeSelf);

			// A tap at (10, 10) hits no module, so the state stays at State1.
			LeanTouch.Tap(new Vector2(10f, 10f));
			Assert.True(Part("State1").activeSelf && !Part("State2").activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void CompletingEachModuleShowsFeedbackAndAdvancesTheBombUntilItIsDefused()
		{
			StartGame();
			// PlayFromMenu returns the list the solved modules are added to, in the order they
			// complete.
			var solved = Player.PlayFromMenu();
			EngineHost.RunFrames(2);

			SolvePanel();
			Assert.Equal(new ModuleClass[] { Panel }, solved);
			var feedback = Object.FindObjectOfType<FeedbackView>();
			// The positive text is one of several, so any of them is accepted.
			Assert.Contains(feedback.GetComponentInChildren<TextMeshProUGUI>().text, new[] { "GREAT!", "3 USES!", "4 USES!", "5 USES!", "6 USES!", "7 USES!", "8 USES!", "9 USES!" });
			Assert.True(feedback.GetComponentsInChildren<ParticleSystem>().Single(p => p.name.StartsWith("Positive")).isPlaying);
			Assert.Equal("sound_5", LastSound());
			// One of the bomb's two modules is done, so the progress is 0.5.
			Assert.Equal(0.5f, Bomb.GetCompletedProgress());

			Assert.True(Numpad.IsStarted);
			Assert.True(Part("Pad0").activeInHierarchy);
			// The first pad and then the second solve the numpad and bring the progress to 1; 3 s
			// later the pads are hidden.
			TapOn(Part("Pad0"));
			TapOn(Part("Pad1"));
			Assert.Equal(new ModuleClass[] { Panel, Numpad }, solved);
			Assert.Equal(1f, Bomb.GetCompletedProgress());
			EngineHost.RunFor(3f);
			Assert.False(Part("Pad0").activeInHierarchy);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AWrongPadFailsTheModuleAndShowsTheFailureFeedback()
		{
			StartGame();
			Player.PlayFromMenu();
			SolvePanel();
			var failed = new List<ModuleClass>();
			Numpad.OnFailed += failed.Add;

			TapOn(Part("Pad0"));
			Assert.Empty(failed);
			// Pad0 is right and is taken silently; Pad2 is wrong, so the numpad fails once, shows
			// the negative feedback and is left not completed.
			TapOn(Part("Pad2"));

			Assert.Equal(new ModuleClass[] { Numpad }, failed);
			var feedback = Object.FindObjectOfType<FeedbackView>();
			Assert.Equal("WRONG!", feedback.GetComponentInChildren<TextMeshProUGUI>().text);
			Assert.True(feedback.GetComponentsInChildren<ParticleSystem>().Single(p => p.name.StartsWith("Negative")).isPlaying);
			Assert.False(Numpad.IsCompleted);
		}

		[Fact]
		public void ATapOnAModuleShowsItsToolThereAndRemovesItAfter()
		{
			StartGame();
			Player.PlayFromMenu();
			var controller = Resolve<InstrumentsController>();
			GameObject button = Part(BombLevel.PanelModule);

			TapOn(button);
			Instrument tool = Object.FindObjectOfType<Instrument>();
			Assert.StartsWith(ScrewdriverId, tool.name);
			// The screwdriver appears at the tapped button's position, while the controller's
			// CurrentInstrument stays null.
			Assert.Equal(button.transform.position, tool.transform.position);
			Assert.Null(controller.CurrentInstrument);
			EngineHost.RunFor(0.5f);
			// The tool is compared with == rather than Assert.Null, because a destroyed Unity
			// object equals null only through UnityEngine.Object's == operator.
			Assert.True(tool == null);
		}

		[Fact]
		public void BlinkingObjectsBlinkOnTheirTimerWithTheCameraEffect()
		{
			StartGame();
			Player.PlayFromMenu();
			var blinking = Panel.GetComponent<BlinkingObject>();
			var effect = Camera.main.GetComponent<CameraBlinkingObjects>();

			// Blinking starts between 0.9 and 1.1 s, stops by 1.6 s, and the camera effect stays
			// on until somewhere between 1.6 and 2.1 s.
			EngineHost.RunFor(0.9f);
			Assert.False(blinking.IsBlinking);
			EngineHost.RunFor(0.2f);
			Assert.True(blinking.IsBlinking);
			Assert.True(effect.IsEnable);

			EngineHost.RunFor(0.5f);
			Assert.False(blinking.IsBlinking);
			EngineHost.RunFor(0.5f);
			Assert.False(effect.IsEnable);
		}

		[Fact]
		public void BonusLevelsAreCountedBetweenTheLevelsWithTheirProgressAndGiftIcons()
		{
			StartGame();
			var bonus = Resolve<BonusLevelsController>();

			Assert.Equal("Level_1", Bomb.name);
			// Level 7 is a bonus level and 5 and 8 are not. Level 10 without bonus levels is 8, so
			// two of the first ten levels are bonus levels.
			Assert.False(bonus.IsBonusLevelNumber(5));
			Assert.True(bonus.IsBonusLevelNumber(7));
			Assert.False(bonus.IsBonusLevelNumber(8));
			Assert.Equal(13, bonus.MaxLevel);
			Assert.Equal(8, bonus.GetLevelNumberWithoutBonusLevels(10));

			// From level 9 the next bonus level is 12, and the bar runs from 7 to 12. Level 12
			// gets no progress, so null comes back.
			var progress = bonus.GetBonusLevelProgress(9);
			Assert.Equal(12, progress.Level);
			Assert.Equal(7f, progress.currentProgress);
			Assert.Equal(12f, progress.nextProgress);
			Assert.Equal(ScrewdriverId + "_fill", progress.configIcons.m_progressFillSprite.name);
			Assert.Null(bonus.GetBonusLevelProgress(12));
		}

		[Fact]
		public void AnIkeaPartHeldOnItsPlaceStaysThereAndTheNextPartIsPlaced()
		{
			// PlayLevel takes a 1-based number, hence the index of the Ikea level plus one.
			Player.PlayLevel(System.Array.IndexOf(Levels, ModuleLevels.Ikea) + 1);
			EngineHost.RunFor(1.5f);
			foreach (string part in new[] { "PartA", "PartB" })
			{
				// Each part is dragged onto its place and held there for 0.5 s before the finger
				// lifts; the part must end exactly at the place, and after both parts the module
				// is complete.
				LeanFinger finger = LeanTouch.Down(0, Player.OnScreen(Part(part)));
				LeanTouch.Move(finger, Player.OnScreen(Part(part + "Place")));
				EngineHost.RunFor(0.5f);
				LeanTouch.Up(finger, false);
				Assert.Equal(Part(part + "Place").transform.position, Part(part).transform.position);
			}
			EngineHost.RunFor(0.5f);
			Assert.True(Bomb.GetComponentInChildren<Ikea>().IsCompleted);
		}
	}
}
