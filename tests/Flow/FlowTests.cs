using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.Flow
{
	public class FlowTests
	{
		private static GameObject GameUI => GameObject.Find("GameUI");

		/// <summary>
		/// The game starts, as a fresh app process does (no rewarded video shown yet: the proxy's cooldown
		/// is static), loads its game scene with the level's UI, and the player starts the level from the menu.
		/// </summary>
		private static void StartGame()
		{
			Player.ClearAdsCooldown();
			Player.Start();
			Assert.True(EngineHost.RunUntil(() => GameUI != null, 5f), "the game scene did not load");
			EngineHost.Frame();
			Object.FindObjectOfType<MenuScreen>().playButton.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
			EngineHost.Frame();
			Screens.Screens.Click("LobbyScreen/PlayButton");
		}

		private static ExtraLifeWindow ExtraLife => Object.FindObjectOfType<GameScreen>().extraLifeWindow;

		private static Button Button(string name) => GameUI.GetComponentsInChildren<Button>(true).Concat(ExtraLife.GetComponentsInChildren<Button>(true)).Single(b => b.name == name);

		/// <summary>The level's time runs out: the game screen offers a revive.</summary>
		private static (float[] added, int[] refused) TimeRunsOut()
		{
			var added = new float[1];
			var refused = new int[1];
			ExtraLife.OnUsedEvent += time => added[0] += time;
			ExtraLife.OnRefusedEvent += () => refused[0]++;
			ExtraLife.Show(ReviveOffer.Duration, ReviveOffer.TimeToAdd, ReviveOffer.NoThanksDelay, ReviveOffer.Placement);
			EngineHost.Frame();
			return (added, refused);
		}

		[Fact]
		public void ReviveOfferIsRefusedByNoThanksOrWhenItsTimeRunsOutAndWaitsWithoutAnAd()
		{
			StartGame();
			var (added, refused) = TimeRunsOut();
			var noThanks = Button("NoThanksButton");
			Assert.False(noThanks.gameObject.activeSelf);
			EngineHost.RunFor(ReviveOffer.NoThanksDelay + 0.1f);
			Assert.True(noThanks.gameObject.activeSelf);

			noThanks.onClick.Invoke();
			Assert.False(ExtraLife.gameObject.activeSelf);
			Assert.Equal(1, refused[0]);

			// With no ad to show, the revive button does nothing and the offer runs out on its own.
			IronSource.Agent.HasFill = false;
			ExtraLife.Show(ReviveOffer.Duration, ReviveOffer.TimeToAdd, ReviveOffer.NoThanksDelay, ReviveOffer.Placement);
			Button("ReviveAdButton").onClick.Invoke();
			Assert.True(ExtraLife.gameObject.activeSelf);
			EngineHost.RunFor(ReviveOffer.Duration + 0.5f);
			Assert.False(ExtraLife.gameObject.activeSelf);
			Assert.Equal(2, refused[0]);
			Assert.Equal(0f, added[0]);
		}

		[Fact]
		public void WithNoAdToShowTheSkipIsGivenAfterItsDelay()
		{
			StartGame();
			IronSource.Agent.HasFill = false;
			Button("SkipLevelButton").onClick.Invoke();
			EngineHost.RunFor(SkipDelay + 0.1f);
			Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
			Assert.True(LevelTests.Menu.mainScreen.activeSelf);
		}
	}
}
