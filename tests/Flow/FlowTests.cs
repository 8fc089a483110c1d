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
			Player.PlayFromMenu();
		}

		private static ExtraLifeWindow ExtraLife => Object.FindObjectOfType<GameScreen>().extraLifeWindow;

		private static Button Button(string name) => GameUI.GetComponentsInChildren<Button>(true).Concat(ExtraLife.GetComponentsInChildren<Button>(true)).Single(b => b.name == name);

		/// <summary>The level's time runs out: the game screen offers a revive.</summary>
		private static void TimeRunsOut() => Assert.True(EngineHost.RunUntil(() => ExtraLife.gameObject.activeSelf, LevelLoop.BombTime + 1f));

		[Fact]
		public void ReviveOffersNoThanksAfterItsDelayAndWithoutAnAdRunsOutRefused()
		{
			StartGame();
			float added = 0f;
			int refused = 0;
			ExtraLife.OnUsedEvent += time => added += time;
			ExtraLife.OnRefusedEvent += () => refused++;
			IronSource.Agent.HasFill = false;
			TimeRunsOut();
			var noThanks = Button("NoThanksButton");
			Assert.False(noThanks.gameObject.activeSelf);
			EngineHost.RunFor(ReviveOffer.NoThanksDelay + 0.1f);
			Assert.True(noThanks.gameObject.activeSelf);

			// With no ad to show, the revive button does nothing and the offer runs out on its own.
			Button("ReviveAdButton").onClick.Invoke();
			Assert.True(ExtraLife.gameObject.activeSelf);
			EngineHost.RunFor(ReviveOffer.Duration);
			Assert.False(ExtraLife.gameObject.activeSelf);
			Assert.Equal(1, refused);
			Assert.Equal(0f, added);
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
