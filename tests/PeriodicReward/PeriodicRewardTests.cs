/*
 * Drives the periodic reward feature end to end. Each test starts the game, waits for the reward
 * item to appear, and then does one of three things: taps it, leaves it alone, or taps it and
 * closes its panel. It then checks the reward data, the user's coins and what was saved. The view
 * and the info panel are reached through private fields read with Player.Field, so these tests
 * depend on those field names staying the same.
 */
using MetaPeriodicReward.Model;
using Model.Item.Currency;
using Model.User;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.PeriodicReward
{
	public class PeriodicRewardTests
	{
		/// <summary>
		/// Looked up on every read, so it follows the view created by the latest Player.Start
		/// rather than an earlier one.
		/// </summary>
		private static GameObject RewardItem => Player.Field<GameObject>(Object.FindObjectOfType<PeriodicRewardView>(), "m_rewardItem");

		private static PeriodicRewardInfoPanel InfoPanel => Player.Field<PeriodicRewardInfoPanel>(Object.FindObjectOfType<PeriodicRewardUiManager>(), "m_rewardInfoPanel");

		/// <summary>Runs until the reward item is out; the first reward comes within 60 seconds.</summary>
		private static void WaitForTheReward()
		{
			Assert.False(RewardItem.activeSelf);
			// The item has to start hidden, or the wait would pass at once. 62 seconds gives two
			// seconds of margin over the 60 in which the first reward comes.
			Assert.True(EngineHost.RunUntil(() => RewardItem.activeSelf, 62f), "no reward appeared");
		}

		[Fact]
		public void TappingTheRewardPutsItsCoinsIntoTheUserSavesAndOpensItsPanel()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var data = Player.Resolve<PeriodicRewardData>();
			WaitForTheReward();
			// Read before the tap, because taking the reward moves the data on to reward 2 with a
			// count of its own.
			int count = data.RewardCount;
			Assert.InRange(count, 50, 100);

			RewardItem.GetComponent<Button>().onClick.Invoke();

			Assert.Equal(count, Player.Resolve<User>().GetItem<CoinsCurrency>().Value);
			Assert.False(RewardItem.activeSelf);
			Assert.True(InfoPanel.gameObject.activeSelf);
			Assert.Equal(count.ToString(), InfoPanel.GetComponentInChildren<TMP_Text>().text);
			Assert.Equal(2, data.CurrentRewardId);

			// A second start on the same folder reloads the saves, so these checks show that the
			// tap stored both the coins and the next reward id.
			Player.Start(folder);
			Assert.Equal(count, Player.Resolve<User>().GetItem<CoinsCurrency>().Value);
			Assert.Equal(2, Player.Resolve<PeriodicRewardData>().CurrentRewardId);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void LeftAloneTheRewardGoesAfterItsLifetimeAndTheNextIsScheduled()
		{
			Player.Start();
			var data = Player.Resolve<PeriodicRewardData>();
			WaitForTheReward();
			Assert.Equal(1, data.CurrentRewardId);

			// 21 seconds bounds the item's lifetime. Once it hides, the data has moved on to
			// reward 2 with the wait and count ranges checked below.
			Assert.True(EngineHost.RunUntil(() => !RewardItem.activeSelf, 21f));

			Assert.Equal(2, data.CurrentRewardId);
			Assert.InRange(data.TimeLeft, 59, 90);
			Assert.InRange(data.RewardCount, 100, 150);
			// A user who never took a reward may have no coins item, so null counts as 0.
			Assert.Equal(0, Player.Resolve<User>().GetItem<CoinsCurrency>()?.Value ?? 0);
		}

		[Fact]
		public void TheNextRewardWaitsWhileTheTakenOneIsOpenAndComesAfterItsPanelIsClosed()
		{
			Player.Start();
			var data = Player.Resolve<PeriodicRewardData>();
			WaitForTheReward();
			RewardItem.GetComponent<Button>().onClick.Invoke();
			int timeLeft = data.TimeLeft;

			// Five seconds with the panel open must not move the countdown.
			EngineHost.RunFor(5f);
			Assert.Equal(timeLeft, data.TimeLeft);

			InfoPanel.CloseButton.onClick.Invoke();
			Assert.False(InfoPanel.gameObject.activeSelf);
			// The countdown resumes from the value it was frozen at, so timeLeft plus two seconds
			// is enough.
			Assert.True(EngineHost.RunUntil(() => RewardItem.activeSelf, timeLeft + 2f));
		}
	}
}
