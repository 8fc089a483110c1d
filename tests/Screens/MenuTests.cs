/*
 * Checks the menu screen's coin panel, its tutorial hint and its workshop button. It also checks
 * the bonus-time button, which grants the user's time bonus through a rewarded video and keeps it
 * across a restart on the same folder.
 */
using Model.User;
using UI.Views.Panels;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Screens
{
	public class MenuTests
	{
		[Fact]
		public void TheMenuShowsItsCoinsAndTutorialHintAndItsWorkshopButtonShowsTheWorkshop()
		{
			Screens.Start();
			var menu = Object.FindObjectOfType<MenuScreen>();
			// Waits for both the main screen and the workshop view, since the click below shows
			// the workshop module.
			Assert.True(EngineHost.RunUntil(() => menu.mainScreen.activeSelf && Object.FindObjectOfType<WorkshopView>() != null, 5f));
			Assert.True(menu.GetComponentInChildren<CoinsPanelView>().gameObject.activeSelf);
			Assert.Contains("Play", menu.tutorial.GetComponent<Animator>().Triggers);

			Screens.Click("MenuScreen/Main/GiftShopButton");
			EngineHost.Frame();
			Assert.True(Player.Resolve<ModulesController>().GetModule(WorkshopView.ModuleName).IsShowed);
		}

		[Fact]
		public void TheMenusBonusTimeButtonGivesTheUsersTimeBonusThroughARewardedVideo()
		{
			string data = Player.NewDataFolder();
			Screens.Start(data);
			Player.ClearAdsCooldown();
			var menu = Object.FindObjectOfType<MenuScreen>();
			Assert.True(EngineHost.RunUntil(() => menu.mainScreen.activeSelf, 5f));
			var user = Player.Resolve<User>();
			Assert.False(user.UserModel.GetIsBonusTimeActive());
			Assert.True(Screens.Get<UnityEngine.UI.Button>("MenuScreen/Main/BonusTimeButton").gameObject.activeInHierarchy);

			Screens.Click("MenuScreen/Main/BonusTimeButton");
			EngineHost.Frame();
			Assert.True(user.UserModel.GetIsBonusTimeActive());
			// With the bonus active, 100 seconds become 150.
			Assert.Equal(150f, user.UserModel.GetBonusTime(100f));

			Screens.Start(data);
			Assert.True(Player.Resolve<User>().UserModel.GetIsBonusTimeActive());
			// Cleared again so that the next test starts with no ad cooldown.
			Player.ClearAdsCooldown();
		}
	}
}
