using UnityEngine;
using Xunit;

namespace Game.Tests.Screens
{
	public class MarketingDevUITests
	{
		private class GameController : IMarketingGameController
		{
			public int Reloads;
			public bool Chromakey;
			public int MarketingGetSelectedLevel() => 1;
			public int MarketingGetCurrentLevel() => 3;
			public void MarketingSelectLevel(int level) { }
			public bool MarketingGetActiveUI() => true;
			public void MarketingSetActiveUI(bool active) { }
			public bool MarketingIsChromakey() => Chromakey;
			public void MarketingSetIsChromakey(bool isChromakey) => Chromakey = isChromakey;
			public bool MarketingIsSkipAD() => false;
			public void MarketingSetIsSkipAD(bool isChromakey) { }
			public void ReloadGame() => Reloads++;
			public void MarketingAddMoney(double softMoneyCount) { }
		}

		[Fact]
		public void ItsButtonOpensThePanelWhoseButtonsDriveTheRegisteredGameControllerUntilItCloses()
		{
			Screens.Start();
			var controller = new GameController();
			Object.FindObjectOfType<MarketingDevUI>().RegisterMarketingGameController(controller);
			EngineHost.Frame();
			Assert.Equal(new[] { "Marketing DevUI" }, EngineHost.GuiDrawn);

			EngineHost.ClickGui("Marketing DevUI");
			EngineHost.RunFrames(2);
			Assert.True(Screens.Get("MarketingDevUIBlock").activeSelf);
			Assert.Contains("Current Level [3]", EngineHost.GuiDrawn);
			Assert.Contains("Level (1)", EngineHost.GuiDrawn);
			EngineHost.ClickGui("Chromekey active (False)");
			EngineHost.Frame();
			EngineHost.ClickGui("reload");
			EngineHost.Frame();
			Assert.True(controller.Chromakey);
			Assert.Equal(1, controller.Reloads);

			EngineHost.ClickGui("close");
			EngineHost.RunFrames(2);
			Assert.False(Screens.Get("MarketingDevUIBlock").activeSelf);
			Assert.Equal(new[] { "Marketing DevUI" }, EngineHost.GuiDrawn);
		}
	}
}
