/*
 * Tests the in-level game screen opened through Screens.Start. It covers showing and hiding the
 * screen with its back button, the penalty text, the progress bar that follows the bomb's solved
 * modules, and the segments of the rank bar. UI is found by paths under the shared Window prefix,
 * so renaming objects in the screen breaks these lookups. Animations are checked through each
 * animator's Triggers list.
 */
using static Start.StartScene;
using Lean.Touch;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Screens
{
	public class GameScreenTests
	{
		private const string Window = "GameScreen/Main/GameWindow/";

		[Fact]
		public void GameScreenShowsTheLevelsScreenAndPenaltyAndItsBackButtonRaisesItsEvent()
		{
			Screens.Start();
			var game = Object.FindObjectOfType<GameScreen>();
			int back = 0;
			game.OnBackButtonClickedEvent += () => back++;

			game.SetScreen();
			EngineHost.Frame();
			Assert.True(game.mainScreen.activeSelf);
			// The last trigger is the show animation started by SetScreen.
			Assert.Equal("GameScreen_In", game.GetComponent<Animator>().Triggers.Last());
			Screens.Click(Window + "BackButton");
			Assert.Equal(1, back);

			game.ShowPenaltyTime(5f);
			Assert.Equal("-5", Screens.Get<TMP_Text>(Window + "Penalty").text);
			Assert.Equal("Penalty_Text_Bounce", Screens.Get<Animator>(Window + "PenaltyAnimator").Triggers.Last());

			game.DisableScreen();
			Assert.False(game.mainScreen.activeSelf);
			Screens.Click(Window + "BackButton");
			// The back button of a disabled screen raises nothing, so the count stays at 1.
			Assert.Equal(1, back);

			// With canGoBack set to false, the back button is hidden.
			game.SetScreen(canGoBack: false);
			Assert.False(Screens.Get(Window + "BackButton").activeSelf);
		}

		[Fact]
		public void ProgressBarFollowsTheBombsModuleProgress()
		{
			Screens.Start();
			var bomb = Object.FindObjectOfType<BombInfo>();
			// Empty callbacks are passed, since only the screen is being watched.
			bomb.SetupModuleCompletion(m => { }, m => { }, m => { });
			bomb.StartSolveBomb();
			EngineHost.RunFrames(2);
			Object.FindObjectOfType<GameScreen>().SetScreen();
			EngineHost.Frame();
			var slider = Screens.Get<Slider>(Window + "ProgressBar/Slider");
			Assert.Equal("0%", Screens.Get<TMP_Text>(Window + "ProgressBar/Text").text);

			// Taps a named part of the bomb at its on-screen position.
			void TapOn(string part) => LeanTouch.Tap(Player.OnScreen(bomb.GetComponentsInChildren<Transform>().First(t => t.name == part).gameObject));
			// Three taps move the panel module's button through its states and solve that module,
			// one of two, which gives 50%.
			for (int tap = 0; tap < 3; tap++)
				TapOn(BombLevel.PanelModule);
			EngineHost.RunFor(1f);
			Assert.Equal(0.5f, slider.value);
			Assert.Equal("50%", Screens.Get<TMP_Text>(Window + "ProgressBar/Text").text);
			Assert.False(Screens.Get(Window + "ProgressBar/LevelCompleteCard").activeSelf);

			// Tapping Pad0 and then Pad1 solves the second module, filling the bar and showing the
			// level complete card.
			TapOn("Pad0");
			TapOn("Pad1");
			EngineHost.RunFor(1f);
			Assert.Equal(1f, slider.value);
			Assert.True(Screens.Get(Window + "ProgressBar/LevelCompleteCard").activeSelf);
			Assert.Contains("Play", Screens.Get<Animator>(Window + "ProgressBar/CompletedEffect").Triggers);
		}

		[Fact]
		public void RankBarColoursItsSegmentsAsTheProgressGoes()
		{
			Screens.Start();
			Object.FindObjectOfType<GameScreen>().SetScreen();
			EngineHost.Frame();
			var rank = Screens.Get<ProgressionBarUIHelper>(Window + "RankBar");
			var segments = Screens.Get(Window + "RankBar/Segments").transform;

			// Sets up four segments, with 4 shown as the next level.
			rank.SetupRankBar(4, 3);
			Assert.Equal(4, segments.childCount);
			Assert.Equal("4", Screens.Get<TMP_Text>(Window + "RankBar/NextLevel").text);

			// At 50, the first segment is the one in progress and is scaled to 1.3.
			rank.SetSegmentColor(50);
			EngineHost.RunFor(1f);
			Assert.Equal(new Vector3(1.3f, 1.3f, 1f), segments.GetChild(0).localScale);

			// After two calls in a row, at 120 the first segment is done, back to normal scale
			// with the Defused icon, and the second segment is in progress.
			rank.SetSegmentColor(80);
			rank.SetSegmentColor(120);
			EngineHost.RunFor(1.5f);
			Assert.Equal(Vector3.one, segments.GetChild(0).localScale);
			Assert.Equal("Defused", segments.GetChild(0).Find("Icon").GetComponent<Image>().sprite.name);
			Assert.Equal(new Vector3(1.3f, 1.3f, 1f), segments.GetChild(1).localScale);
			Assert.Equal(120f, Screens.Get<Slider>(Window + "RankBar/Slider").value);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
