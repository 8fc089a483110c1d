/*
 * Tests the wire-cutting mini game that GameManager runs in the Bomb scene. The player presses
 * play in the menu, and then an order popup shows the wires for a timed wait before the level's
 * clock starts. Cutting the wires in the popup's order scores points, and the last cut wins coins.
 * A wrong wire or the clock running out loses and leads to the ranking screen. The helpers click
 * and read GameManager's private fields by name.
 */
using System;
using System.Linq;
using Model.Item.Currency;
using Model.User;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.MiniGame
{
	public class WireGameTests
	{
		private static GameManager StartMiniGame(string folder = null)
		{
			Player.Start(folder);
			// Waits up to five seconds for the scene that holds GameManager, then one frame so its
			// start has run before any field is read.
			Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<GameManager>() != null, 5f), "the Bomb scene did not load");
			EngineHost.Frame();
			return Object.FindObjectOfType<GameManager>();
		}

		private static T Get<T>(GameManager game, string field) => Player.Field<T>(game, field);

		private static void Click(GameManager game, string button) => Get<Button>(game, button).onClick.Invoke();

		private static void PlayLevel(GameManager game)
		{
			// Clicking the popup's play button straight after the menu's starts the level at once
			// instead of waiting out the popup.
			Click(game, "menuPlayButton");
			Click(game, "popUpPlayButton");
		}

		/// <summary>The slot whose shown order is the wire to cut next.</summary>
		private static int RightWire(GameManager game) =>
			Array.IndexOf(Get<int[]>(game, "initialOrder"), Get<int>(game, "nextWire"));

		private static void Cut(GameManager game, int slot) => Get<Button[]>(game, "wiresButtons")[slot].onClick.Invoke();

		private static void WinLevel(GameManager game)
		{
			PlayLevel(game);
			int wires = Get<int>(game, "wireAmount");
			// Each cut goes to the slot that holds the next wire: with initialOrder {2, 0, 1} and
			// nextWire 0, RightWire gives slot 1.
			for (int i = 0; i < wires; i++)
				Cut(game, RightWire(game));
		}

		[Fact]
		public void MenuPlayShowsTheOrderPopupForItsTimeThenStartsTheLevelWithItsWiresAndTimer()
		{
			GameManager game = StartMiniGame();

			Click(game, "menuPlayButton");

			Assert.True(Get<GameObject>(game, "popUpCanvas").activeSelf);
			Assert.False(Get<GameObject>(game, "Menu").activeSelf);
			// The popup shows the order of the level that starts when it closes, and the timer waits for it.
			int[] order = Get<int[]>(game, "initialOrder");
			Assert.Equal(order.Length, Get<GameObject[]>(game, "popUpWires").Count(w => w.activeSelf));
			string clock = Get<Text>(game, "clockText").text;
			// The popup is still up at 2.8 seconds with the clock unchanged, and gone by 3.2, so
			// its time lies between the two.
			EngineHost.RunFor(2.8f);
			Assert.True(Get<GameObject>(game, "popUpCanvas").activeSelf);
			Assert.Equal(clock, Get<Text>(game, "clockText").text);
			EngineHost.RunFor(0.4f);
			Assert.False(Get<GameObject>(game, "popUpCanvas").activeSelf);
			// The same array instance is kept, so the level played is the one the popup showed.
			Assert.Same(order, Get<int[]>(game, "initialOrder"));
			Assert.True(Get<GameObject>(game, "gameCanvas").activeInHierarchy);
			Assert.False(Get<GameObject>(game, "Menu").activeSelf);
			int shown = Get<Button[]>(game, "wiresButtons").Count(b => b.gameObject.activeSelf);
			// The level shows 3 or 4 wires, matching the popup, and a clock of 24 to 30 seconds.
			Assert.InRange(shown, 3, 4);
			Assert.Equal(shown, Get<GameObject[]>(game, "popUpWires").Count(w => w.activeSelf));
			Assert.Matches("^00:00:(2[4-9]|30)$", Get<Text>(game, "clockText").text);
			// The bomb's sound source has played nothing yet.
			Assert.Empty(Get<AudioSource>(game, "bombAudioPlayer").PlayedOneShots);
			Assert.Empty(EngineHost.Exceptions);

			// A won level's points clip ends by moving the game on to the next level after its delay.
			for (int wire = Get<int>(game, "wireAmount"); wire > 0; wire--)
				Cut(game, RightWire(game));
			// currentLevel is still 0 at 2.4 seconds after the win and 1 by 2.7.
			EngineHost.RunFor(2.4f);
			Assert.Equal(0, Get<int>(game, "currentLevel"));
			EngineHost.RunFor(0.3f);
			Assert.Equal(1, Get<int>(game, "currentLevel"));
		}

		[Fact]
		public void CuttingTheWiresInOrderScoresAndTheLastWins()
		{
			string folder = Player.NewDataFolder();
			GameManager game = StartMiniGame(folder);
			var user = Player.Resolve<User>();
			PlayLevel(game);
			int wires = Get<int>(game, "wireAmount");

			for (int i = 1; i < wires; i++)
			{
				Cut(game, RightWire(game));
				// Each right cut before the last adds 10 points: "10" after the first cut, "20"
				// after the second.
				Assert.Equal((10 * i).ToString(), Get<Text>(game, "gamePoints").text);
			}
			Cut(game, RightWire(game));

			// The last cut gives 50 coins, closes the game canvas and plays sound_5. A second
			// later the score screen shows 100.
			Assert.Equal(50, user.GetItem<CoinsCurrency>().Value);
			Assert.False(Get<GameObject>(game, "gameCanvas").activeSelf);
			var sounds = Player.Field<AudioSource>(Player.Resolve<AudioManager>(), "soundSource").PlayedOneShots;
			Assert.Contains(sounds, clip => clip.name == "sound_5");
			EngineHost.RunFor(1f);
			Assert.True(Get<GameObject>(game, "Score").activeSelf);
			Assert.Equal("100", Get<Text>(game, "scorePoints").text);
			Assert.Empty(Get<AudioSource>(game, "bombAudioPlayer").PlayedOneShots);
			Assert.Empty(EngineHost.Exceptions);

			// The coins won are kept at the next start.
			StartMiniGame(folder);
			Assert.Equal(50, Player.Resolve<User>().GetItem<CoinsCurrency>().Value);
		}

		[Fact]
		public void ScoreScreenShowsThePointsAndRankingAndReplayResetsPointsAndCutWires()
		{
			GameManager game = StartMiniGame();
			WinLevel(game);
			EngineHost.RunFor(1f);

			Assert.Equal("100", Get<Text>(game, "scorePoints").text);
			Get<Button[]>(game, "openRankingButtons")[1].onClick.Invoke();
			Assert.True(Get<GameObject>(game, "Ranking").activeSelf);
			Assert.False(Get<GameObject>(game, "Score").activeSelf);
			var rows = Get<GameManager.RankingFields[]>(game, "rankingFields");
			// The ranking has six fixed rows, and the last one, named You, shows the player's 100.
			Assert.Equal(new[] { "Marco", "Sara", "Aiko", "Tom", "Lena", "You" }, rows.Select(r => r.name.text));
			Assert.Equal(new[] { "900", "750", "600", "400", "250", "100" }, rows.Select(r => r.score.text));
			Click(game, "closeRankingButton");
			Assert.True(Get<GameObject>(game, "Score").activeSelf);

			// Replaying through the popup puts the points back to 0 and every wire back uncut. The
			// next right cut scores 10 again.
			Click(game, "playAgainButton");
			Click(game, "popUpPlayButton");

			Assert.Equal("0", Get<Text>(game, "gamePoints").text);
			Assert.All(Get<GameObject[]>(game, "wiresCut"), cut => Assert.False(cut.activeSelf));
			Assert.All(Get<GameObject[]>(game, "wires"), wire => Assert.True(wire.transform.GetChild(0).gameObject.activeSelf));
			Assert.True(Get<GameObject>(game, "Game").activeSelf);
			Assert.False(Get<GameObject>(game, "Score").activeSelf);
			Cut(game, RightWire(game));
			Assert.Equal("10", Get<Text>(game, "gamePoints").text);
		}

		[Fact]
		public void AWrongWireOrTheEndOfTheTimerLoses()
		{
			GameManager game = StartMiniGame();
			// Limiting level 0 to three wires means slots 0 to 2 are all in play, so one of them
			// is surely wrong.
			Get<LevelConfig>(game, "levels").Levels[0].maxWireAmount = 3;
			PlayLevel(game);
			// Picks the first of those three slots that is not the right wire.
			int wrong = Enumerable.Range(0, 3).First(slot => slot != RightWire(game));

			Cut(game, wrong);

			Assert.True(Get<GameObject>(game, "animGameOver").activeSelf);
			// After 1.6 seconds the game-over animation is hidden, the ranking shows and no coins
			// were won.
			EngineHost.RunFor(1.6f);
			Assert.False(Get<GameObject>(game, "gameCanvas").activeSelf);
			Assert.True(Get<GameObject>(game, "Ranking").activeSelf);
			Assert.False(Get<GameObject>(game, "animGameOver").activeSelf);
			Assert.Equal(0, Player.Resolve<User>().GetItem<CoinsCurrency>()?.Value ?? 0);
			Assert.Empty(EngineHost.Exceptions);
			// The ranking's menu button leads to the menu, whose play starts a new round.
			Get<GameObject>(game, "Ranking").transform.Find("MenuButton").GetComponent<Button>().onClick.Invoke();
			Assert.False(Get<GameObject>(game, "Ranking").activeSelf);
			Assert.True(Get<GameObject>(game, "Menu").activeSelf);
			Assert.True(Get<Button>(game, "menuPlayButton").interactable);
			Click(game, "menuPlayButton");
			Assert.True(Get<GameObject>(game, "popUpCanvas").activeSelf);

			game = StartMiniGame();
			PlayLevel(game);
			// Thirty-two seconds outlast the 30-second clock upper bound checked earlier, so the
			// clock reaches 00:00:00 and the bomb explodes.
			EngineHost.RunFor(32f);

			Assert.Equal("00:00:00", Get<Text>(game, "clockText").text);
			Assert.Contains(Get<AudioSource>(game, "bombAudioPlayer").PlayedOneShots, clip => clip.name == "explosion");
			// The last five seconds bip once a second, not once a frame.
			Assert.InRange(Get<AudioSource>(game, "bombAudioPlayer").PlayedOneShots.Count(clip => clip.name == "bomb_timer"), 5, 6);
			Assert.True(Get<GameObject>(game, "Ranking").activeSelf);
			Assert.False(Get<GameObject>(game, "gameCanvas").activeSelf);
			Assert.Empty(EngineHost.Exceptions);
			// The clock turned red near the end; the next round, played from the menu, starts it white.
			Assert.Equal(Color.red, Get<Text>(game, "clockText").color);
			Get<GameObject>(game, "Ranking").transform.Find("MenuButton").GetComponent<Button>().onClick.Invoke();
			// Playing again from the ranking's menu shows the clock again with its colour reset to
			// white.
			PlayLevel(game);
			EngineHost.Frame();
			Assert.True(Get<Text>(game, "clockText").gameObject.activeInHierarchy);
			Assert.Equal(Color.white, Get<Text>(game, "clockText").color);
		}
	}
}
