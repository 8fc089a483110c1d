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
			Assert.True(EngineHost.RunUntil(() => menu.mainScreen.activeSelf && Object.FindObjectOfType<WorkshopView>() != null, 5f));
			Assert.True(menu.GetComponentInChildren<CoinsPanelView>().gameObject.activeSelf);
			Assert.Contains("Play", menu.tutorial.GetComponent<Animator>().Triggers);

			Screens.Click("MenuScreen/Main/GiftShopButton");
			EngineHost.Frame();
			Assert.True(Player.Resolve<ModulesController>().GetModule(WorkshopView.ModuleName).IsShowed);
		}
	}
}
