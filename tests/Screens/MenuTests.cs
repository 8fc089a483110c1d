using System.Linq;
using Model.Item.Currency;
using Model.User;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Screens
{
	public class MenuTests
	{
		[Fact]
		public void MenuShowsPlayCoinsWorkshopButtonAndTutorialHintAndPlayStartsTheLevelOnce()
		{
			Screens.Start();
			var user = Player.Resolve<User>();
			user.AddItem(new CoinsCurrency { Value = 1000000 });
			var menu = Object.FindObjectOfType<MenuScreen>();
			int played = 0, shop = 0;

			menu.SetScreen(user, () => played++, () => shop++, 1, 1);
			menu.DisableScreen();
			Assert.False(menu.mainScreen.activeSelf);
			Assert.False(menu.GetComponentInChildren<CoinsPanelView>(true).gameObject.activeSelf);
			menu.SetScreen(user, () => played++, () => shop++, 1, 1);

			Assert.True(menu.mainScreen.activeSelf);
			Assert.True(menu.GetComponentInChildren<CoinsPanelView>().gameObject.activeSelf);
			Assert.Contains("Play", menu.tutorial.GetComponent<Animator>().Triggers);
			Assert.Equal(UIAnimations.ButtonPointFinger, Screens.Get<Animator>("MenuScreen/Main/GiftShopButton").Triggers.Last());

			menu.playButton.OnPointerUp(new PointerEventData(null));
			Assert.Equal(1, played);

			Screens.Click("MenuScreen/Main/GiftShopButton");
			Assert.Equal(1, shop);
		}

		[Fact]
		public void BonusTimeButtonGivesTheUsersTimeBonusThroughARewardedVideo()
		{
			string data = Player.NewDataFolder();
			Screens.Start(data);
			Player.ClearAdsCooldown();
			var user = Player.Resolve<User>();
			var menu = Object.FindObjectOfType<MenuScreen>();
			menu.SetScreen(user, () => { }, () => { }, 1, 1);
			menu.ToggleStartStartScreen(true, true);
			Assert.False(user.UserModel.GetIsBonusTimeActive());

			Screens.Click("MenuScreen/Main/BonusTimeButton");
			EngineHost.Frame();
			Assert.True(user.UserModel.GetIsBonusTimeActive());
			Assert.Equal(150f, user.UserModel.GetBonusTime(100f));

			Screens.Start(data);
			Assert.True(Player.Resolve<User>().UserModel.GetIsBonusTimeActive());
			Player.ClearAdsCooldown();
		}

		[Fact]
		public void TheMenusWorkshopButtonShowsTheWorkshop()
		{
			Screens.Start();
			var menu = Object.FindObjectOfType<MenuScreen>();
			Assert.True(EngineHost.RunUntil(() => menu.mainScreen.activeSelf && Object.FindObjectOfType<WorkshopView>() != null, 5f));

			Screens.Click("MenuScreen/Main/GiftShopButton");
			EngineHost.Frame();
			Assert.True(Player.Resolve<ModulesController>().GetModule(WorkshopView.ModuleName).IsShowed);
		}
	}
}
