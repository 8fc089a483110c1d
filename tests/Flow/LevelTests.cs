using System.Collections.Generic;
using Lean.Touch;
using System.Linq;
using UI.Views.Panels;
using Model.Item.Currency;
using Model.User;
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
		internal static MenuScreen Menu => Object.FindObjectOfType<MenuScreen>();

		private static GameScreen Game => Object.FindObjectOfType<GameScreen>();

		private static GameObject ReadyWindow => GameObject.Find("GameUI").transform.Find("ReadyWindow").gameObject;

		private static BombInfo Bomb => BombGameManager.instance.CurrentBomb;

		/// <summary>The game starts and its menu offers the player's level; the player presses play.</summary>
		private static void PlayFromMenu(string dataFolder = null, bool lobbyPlay = true)
		{
			Player.ClearAdsCooldown();
			Player.Start(dataFolder);
			Assert.True(EngineHost.RunUntil(() => Menu != null && Menu.mainScreen.activeSelf, 5f), "the menu did not show");
			PressPlay(lobbyPlay);
		}

		/// <summary>The player presses play on the menu, then on the lobby it opens.</summary>
		private static void PressPlay(bool lobbyPlay = true)
		{
			Menu.playButton.OnPointerUp(new PointerEventData(null));
			EngineHost.Frame();
			if (!lobbyPlay)
				return;
			Click("LobbyScreen/PlayButton");
			EngineHost.Frame();
		}

		[Fact]
		public void PlayOnTheMenuOpensTheLobbyWithTheCoinsWhoseSkinsButtonOpensTheAlbum()
		{
			PlayFromMenu(lobbyPlay: false);
			Assert.True(Find("LobbyScreen").activeSelf);
			Assert.False(Game.mainScreen.activeSelf);
			Assert.Equal(Coins.ToString(), Player.Field<List<Text>>(Find("LobbyScreen").GetComponentInChildren<CoinsPanelView>(), "m_coinsCounters")[0].text);

			Click("LobbyScreen/SkinsButton");
			EngineHost.Frame();
			Assert.True(SkinsPanelView.IsSkinsPanelOpened);
			Assert.NotNull(Object.FindObjectOfType<AlbumUIManager>());
			Assert.Empty(EngineHost.Exceptions);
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
			Assert.False(Bomb.GetComponentInChildren<ButtonModuleScript>().IsStarted);

			Press(new Vector2(10f, 10f));
			Assert.False(ReadyWindow.activeSelf);
			Assert.True(Bomb.GetComponentInChildren<ButtonModuleScript>().IsStarted);
			EngineHost.RunFor(2f);
			Assert.Equal("0:58", Game.clockText.text);

			Quaternion before = Bomb.transform.rotation;
			Press(new Vector2(100f, 100f), new Vector2(160f, 100f));
			Assert.True(Quaternion.Angle(before, Bomb.transform.rotation) > 10f);
			// A drag that starts on the active module is the module's: the bomb does not turn.
			before = Bomb.transform.rotation;
			Player.Drag(Bomb.GetComponentsInChildren<Transform>().First(t => t.name == BombLevel.PanelModule).gameObject, Vector3.right * 5f);
			Assert.Equal(before, Bomb.transform.rotation);
			Assert.Equal(1, PlayerPrefs.GetInt("LevelAttemptCounter"));
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>The player plays the level: play on the menu, then a tap on the ready window.</summary>
		internal static void PlayLevel(string dataFolder = null)
		{
			PlayFromMenu(dataFolder);
			Press(new Vector2(10f, 10f));
		}

		/// <summary>
		/// The parts the player taps, in turn, to solve the bombs of the levels played here (the first, the sixth, seventh,
		/// ninth, tenth and eleventh, whose timer runs out by itself); on the first, the numpad comes a second after the panel's button.
		/// </summary>
		private static readonly Dictionary<string, string[]> Taps = new Dictionary<string, string[]>
		{
			[BombLevel.Name] = new[] { BombLevel.PanelModule, BombLevel.PanelModule, BombLevel.PanelModule, null, "Pad0", "Pad1" },
			[ModuleLevels.Keypad] = ModuleLevels.KeypadPassword.Select(digit => "Button" + digit).Append("Confirm").ToArray(),
			[ModuleLevels.Clock] = new[] { "HourButton", "HourButton", "HourButton", "ConfirmButton" },
			[ModuleLevels.CapScrews] = new[] { "CapScrew0", "CapScrew0", "CapScrew0", "CapScrew1", "CapScrew1", "CapScrew1" },
			[ModuleLevels.Buttons] = new[] { "Button", "Button", "Button", "ButtonPressed" },
			[ModuleLevels.Timer] = new string[0]
		};

		/// <summary>The player solves the level's bomb with taps; the defused bomb goes after a while (longer on the first level).</summary>
		internal static void SolveBomb(float defuseTime = 3f)
		{
			foreach (string part in Taps[Bomb.name])
			{
				if (part != null)
					LeanTouch.Tap(Player.OnScreen(Bomb.GetComponentsInChildren<Transform>().First(t => t.name == part).gameObject));
				EngineHost.RunFor(part != null ? 0.3f : 1f);
			}
			EngineHost.RunFor(defuseTime);
		}

		private static Button Button(string name) => Object.FindObjectsOfType<Button>().Single(b => b.name == name);

		/// <summary>A player who has come to the level (and rated the game already): the game, started once, keeps it as the current level.</summary>
		internal static string AtLevel(int level)
		{
			string data = Player.NewDataFolder();
			Player.Start(data);
			RateUsManager.IsRateUsAvailable = false;
			PlayerPrefs.SetInt("CurrentLevel", level);
			PlayerPrefs.Save();
			return data;
		}

		private static double Coins => Player.Resolve<User>().GetItem<CoinsCurrency>()?.Value ?? 0;

		/// <summary>The object of the name, or the child at the path under the first object of the path's name.</summary>
		internal static GameObject Find(string path)
		{
			string[] names = path.Split('/', 2);
			Transform found = Object.FindObjectsOfType<Transform>(true).Single(t => t.name == names[0]);
			return (names.Length == 1 ? found : found.Find(names[1])).gameObject;
		}

		internal static void Click(string path) => Find(path).GetComponent<Button>().onClick.Invoke();

		[Fact]
		public void SolvingTheBombsModulesDefusesItAndCompletesAndSavesTheLevelAndItsLootboxLeadsToTheNextLevel()
		{
			PlayLevel();
			// The level asks both of its bomb's modules: the panel's button and the numpad.
			Assert.Equal(2, Game.ModulesLeft);
			SolveBomb(9f);

			Assert.False(Game.IsTimerRunning);
			Assert.False(Game.mainScreen.activeSelf);
			Assert.True(Bomb.transform.parent.GetComponent<ExplosionController>().IsExploded);
			Assert.Equal(1, CompleteLevelCommand.Wins(1));
			Assert.Equal(1, PlayerPrefs.GetInt("LevelAttemptSessionCounter"));
			Assert.Equal(0, PlayerPrefs.GetInt("LevelAttemptCounter"));
			Assert.True(DataSaver.instance.playerOverallProgress > 0);

			// The first levels' results are the lootbox; closing it gives the level's coins and the menu offers the next level.
			Assert.True(Find("LootboxWindow").activeSelf);
			Click("LootboxWindow/CloseButton");
			EngineHost.RunFor(1f);
			Assert.Equal(LevelLoop.BaseProfit, Coins);
			Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
			Assert.True(Menu.mainScreen.activeSelf);
			Assert.Equal(2, Object.FindObjectOfType<RoomsController>().Level);
			// The next level plays its own bomb.
			PressPlay();
			Assert.Equal(Levels[1], Bomb.name);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AVictorysCoinsAreMultipliedThroughARewardedAdAndTheMenuOffersTheNextLevel()
		{
			PlayLevel(AtLevel(7));
			SolveBomb();
			Assert.True(Find("ClaimAdsButton").activeSelf);
			EngineHost.RunFor(1.5f);

			Click("ClaimAdsButton");
			EngineHost.RunFor(1f);
			// The offer taken is not turned down afterwards: its no-thanks button goes.
			Assert.False(Find("VictoryPanel/NoThanksButton").activeSelf);
			Click("WheelFortune/FortuneWheel/CloseButton");
			EngineHost.RunFor(4f);

			Assert.Equal((LevelLoop.BaseProfit + 6 * LevelLoop.ProfitPerLevel) * 2, Coins);
			Assert.Equal(8, PlayerPrefs.GetInt("CurrentLevel"));
			Assert.True(Menu.mainScreen.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void DecliningTheMultiplierGoesOnThroughTheResultsToTheNextLevelWhoseWinOffersNoneButTheFortuneWheel()
		{
			PlayLevel(AtLevel(9));
			SolveBomb();
			EngineHost.RunFor(1.5f);
			Click("VictoryPanel/NoThanksButton");
			// The offer turned down is not taken afterwards: its buttons go.
			Assert.False(Find("ClaimAdsButton").activeSelf);
			Assert.False(Find("VictoryPanel/NoThanksButton").activeSelf);
			EngineHost.RunFor(4f);
			Assert.Equal(LevelLoop.BaseProfit + 8 * LevelLoop.ProfitPerLevel, Coins);
			Assert.True(Menu.mainScreen.activeSelf);

			PressPlay();
			Press(new Vector2(10f, 10f));
			SolveBomb();
			EngineHost.RunFor(2f);
			Assert.False(Find("ClaimAdsButton").activeSelf);
			Assert.True(Find("WheelFortune/FortuneWheel").activeInHierarchy);
			// The level completed is counted: its threshold event carries the level and the coins.
			var sent = Firebase.Analytics.FirebaseAnalytics.LoggedEvents.Last(e => e.name == "set_end_10").parameters;
			Assert.Contains(sent, p => p.Name == AEP.LEVEL_NUMBER && p.Value == "10");
			Assert.Contains(sent, p => p.Name == AEP.COINS && p.Value == (LevelLoop.BaseProfit + 8 * LevelLoop.ProfitPerLevel).ToString());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ALostLevelsResultOffersReplayWhichPlaysItAgainAndTheMenuWhichOffersItAgain()
		{
			PlayLevel(AtLevel(9));
			EngineHost.RunFor(LevelLoop.BombTime + ReviveOffer.NoThanksDelay + 0.5f);
			Click("ExtraLifeWindow/NoThanksButton");
			EngineHost.RunFor(1f);
			Assert.True(Find("LosePanel").activeSelf);

			Click("LosePanel/ReplayButton");
			EngineHost.RunFor(1f);
			Click("LobbyScreen/PlayButton");
			Assert.False(Find("LosePanel").activeInHierarchy);
			Assert.True(Game.mainScreen.activeSelf);
			Assert.True(ReadyWindow.activeSelf);
			Assert.DoesNotContain(Bomb.GetComponentsInChildren<ModuleClass>(), module => module.IsCompleted);
			Press(new Vector2(10f, 10f));
			Assert.True(Game.IsTimerRunning);

			EngineHost.RunFor(LevelLoop.BombTime + ReviveOffer.NoThanksDelay + 0.5f);
			Click("ExtraLifeWindow/NoThanksButton");
			EngineHost.RunFor(1f);
			// The bonus time through a rewarded ad gives the next bombs more time.
			Assert.True(Find("LosePanel/BonusTimeButton").activeSelf);
			Click("LosePanel/BonusTimeButton");
			EngineHost.Frame();
			Assert.True(Player.Resolve<User>().UserModel.GetIsBonusTimeActive());
			Click("LosePanel/MenuButton");
			EngineHost.RunFor(1f);
			Assert.True(Menu.mainScreen.activeSelf);
			Assert.Equal(9, Object.FindObjectOfType<RoomsController>().Level);
			Assert.Equal(9, PlayerPrefs.GetInt("CurrentLevel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AnInterstitialShowsBetweenLevelsOnceTheAdsConfigsStartTimeoutHasPassedAndNotAgainBeforeItsTimeout()
		{
			PlayLevel(AtLevel(3));
			int shown = 0;
			IronSourceEvents.onInterstitialAdOpenedEvent += () => shown++;
			Click("SkipLevelButton");
			EngineHost.RunFor(SkipDelay + 1f);
			Assert.Equal(0, shown);

			EngineHost.RunFor(AdsConfig().startInterstitialTimeout);
			PressPlay();
			Assert.Equal(1, shown);
			Press(new Vector2(10f, 10f));
			Click("SkipLevelButton");
			EngineHost.RunFor(SkipDelay + 1f);
			PressPlay();
			Assert.Equal(1, shown);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheLevelBeforeABonusLevelOffersItsToolWhoseClaimThroughAnAdIsSaved()
		{
			string data = AtLevel(11);
			PlayLevel(data);
			// The multiplier's offer runs out; the wheel is closed.
			SolveBomb();
			EngineHost.RunFor(4f);
			Click("WheelFortune/FortuneWheel/CloseButton");
			EngineHost.RunFor(2f);
			Assert.True(Find("BonusLevelPopup").activeSelf);

			Click("ClaimByAdButton");
			EngineHost.RunFor(5f);
			Assert.False(Find("BonusLevelPopup").activeSelf);

			Player.Start(data);
			Assert.Contains(12, Player.Resolve<User>().UserModel.ConfirmedBonusLevels);
		}

		[Fact]
		public void WhenTheTimeRunsOutTheReviveAddsTimeOnceAndRefusingItExplodesTheBombAndTheNextPlayOffersItAgain()
		{
			PlayLevel();
			EngineHost.RunFor(LevelLoop.BombTime + 1f);
			Assert.True(Game.extraLifeWindow.gameObject.activeSelf);
			Assert.DoesNotContain(Bomb.GetComponentsInChildren<ModuleClass>(), module => module.IsCompleted);

			Button("ReviveAdButton").onClick.Invoke();
			EngineHost.RunFor(2f);
			Assert.False(Game.extraLifeWindow.gameObject.activeSelf);
			Assert.True(Game.IsTimerRunning);
			Assert.Equal(ReviveOffer.TimeToAdd - 2f, Game.TimeLeft, 1);
			Assert.Equal(1, PlayerPrefs.GetInt("useful_action_" + ActionType.Powerup));

			// A second time out offers no revive: the bomb explodes and the level is lost.
			EngineHost.RunFor(ReviveOffer.TimeToAdd);
			Assert.False(Game.extraLifeWindow.gameObject.activeSelf);
			Assert.True(Bomb.transform.parent.GetComponent<ExplosionController>().IsExploded);
			Assert.True(GameObject.Find("GameUI").transform.Find("GameOver").gameObject.activeSelf);

			// Played again from the menu, its time out offers the revive again, and it is taken.
			EngineHost.RunFor(1f);
			Click("LosePanel/MenuButton");
			EngineHost.RunFor(1f);
			PressPlay();
			Press(new Vector2(10f, 10f));
			EngineHost.RunFor(LevelLoop.BombTime + 1f);
			Assert.True(Game.extraLifeWindow.gameObject.activeSelf);
			Button("ReviveAdButton").onClick.Invoke();
			EngineHost.RunFor(1f);
			Assert.False(Game.extraLifeWindow.gameObject.activeSelf);
			Assert.True(Game.IsTimerRunning);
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
