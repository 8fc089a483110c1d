using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.Flow
{
	/// <summary>The level loop as the player plays it: from the menu into the level, won or lost, and back.</summary>
	public class LevelTests
	{
		private static MenuScreen Menu => Object.FindObjectOfType<MenuScreen>();

		private static GameScreen Game => Object.FindObjectOfType<GameScreen>();

		private static GameObject ReadyWindow => GameObject.Find("GameUI").transform.Find("ReadyWindow").gameObject;

		private static BombInfo Bomb => BombGameManager.instance.CurrentBomb;

		/// <summary>The game starts and its menu offers the player's level; the player presses play.</summary>
		private static void PlayFromMenu(string dataFolder = null)
		{
			Player.ClearAdsCooldown();
			Player.Start(dataFolder);
			Assert.True(EngineHost.RunUntil(() => Menu != null && Menu.mainScreen.activeSelf, 5f), "the menu did not show");
			Menu.playButton.OnPointerUp(new PointerEventData(null));
			EngineHost.Frame();
		}

		/// <summary>The player presses the screen at the point, moves to the other and lets go.</summary>
		private static void Press(Vector2 at, Vector2? to = null)
		{
			Input.mousePosition = at;
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			Input.mousePosition = to ?? at;
			EngineHost.Frame();
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
		}

		[Fact]
		public void PlayOnTheMenuStartsTheLevelsBombWithItsClockAfterATapAndADragTurnsTheBomb()
		{
			PlayFromMenu();
			Assert.False(Menu.mainScreen.activeSelf);
			Assert.True(Game.mainScreen.activeSelf);
			Assert.True(ReadyWindow.activeSelf);
			Assert.Equal("1:00", Game.clockText.text);
			Assert.False(Bomb.GetComponentInChildren<GameModeModule>().IsStarted);

			Press(new Vector2(10f, 10f));
			Assert.False(ReadyWindow.activeSelf);
			Assert.True(Bomb.GetComponentInChildren<GameModeModule>().IsStarted);
			EngineHost.RunFor(2f);
			Assert.Equal("0:58", Game.clockText.text);

			Quaternion before = Bomb.transform.rotation;
			Press(new Vector2(100f, 100f), new Vector2(160f, 100f));
			Assert.True(Quaternion.Angle(before, Bomb.transform.rotation) > 10f);
			Assert.Equal(1, PlayerPrefs.GetInt("LevelAttemptCounter"));
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>The player plays the level: play on the menu, then a tap on the ready window.</summary>
		private static void PlayLevel(string dataFolder = null)
		{
			PlayFromMenu(dataFolder);
			Press(new Vector2(10f, 10f));
		}

		/// <summary>The player solves the bomb's modules one after the other.</summary>
		private static void SolveBomb()
		{
			Bomb.GetComponentInChildren<GameModeModule>().IsCompleted = true;
			EngineHost.Frame();
			Bomb.GetComponentInChildren<Numpad.Numpad>().Demine();
			EngineHost.RunFor(10f);
		}

		private static Button Button(string name) => Object.FindObjectsOfType<Button>().Single(b => b.name == name);

		[Fact]
		public void SolvingTheBombsModulesDefusesItAndCompletesAndSavesTheLevel()
		{
			PlayLevel();
			Assert.Equal(2, Game.ModulesLeft);
			SolveBomb();

			Assert.False(Game.IsTimerRunning);
			Assert.False(Game.mainScreen.activeSelf);
			Assert.True(Bomb.transform.parent.GetComponent<ExplosionController>().IsExploded);
			Assert.Equal(1, CompleteLevelCommand.Wins(1));
			Assert.Equal(1, PlayerPrefs.GetInt("LevelAttemptSessionCounter"));
			Assert.Equal(0, PlayerPrefs.GetInt("LevelAttemptCounter"));
			Assert.True(DataSaver.instance.playerOverallProgress > 0);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void WhenTheTimeRunsOutTheReviveAddsTimeOnceAndRefusingItExplodesTheBomb()
		{
			PlayLevel();
			EngineHost.RunFor(LevelLoop.BombTime + 1f);
			Assert.True(Game.extraLifeWindow.gameObject.activeSelf);
			Assert.False(Bomb.transform.parent.GetComponent<ExplosionController>().IsExploded);

			Button("ReviveAdButton").onClick.Invoke();
			EngineHost.RunFor(2f);
			Assert.False(Game.extraLifeWindow.gameObject.activeSelf);
			Assert.True(Game.IsTimerRunning);
			Assert.Equal(ReviveOffer.TimeToAdd - 2f, Game.TimeLeft, 1);

			// A second time out offers no revive: the bomb explodes and the level is lost.
			EngineHost.RunFor(ReviveOffer.TimeToAdd);
			Assert.False(Game.extraLifeWindow.gameObject.activeSelf);
			Assert.True(Bomb.transform.parent.GetComponent<ExplosionController>().IsExploded);
			Assert.True(GameObject.Find("GameUI").transform.Find("GameOver").gameObject.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void SkippingTheLevelThroughAnAdMovesToTheNextLevelOnTheMenu()
		{
			PlayLevel();
			Button("SkipLevelButton").onClick.Invoke();
			EngineHost.RunFor(SkipDelay + 1f);

			Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
			Assert.True(Menu.mainScreen.activeSelf);
			Assert.False(Game.mainScreen.activeSelf);
			Assert.Equal(2, Object.FindObjectOfType<RoomsController>().Level);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
