/*
 * Drives the marketing developer panel through the immediate-mode GUI buttons the engine host
 * records, checking the labels drawn each frame.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests.Screens
{
	public class MarketingDevUITests
	{
		[Fact]
		public void ItsButtonOpensThePanelWhoseButtonsDriveTheGameUntilItCloses()
		{
			Screens.Start();
			EngineHost.Frame();
			Assert.Equal(new[] { "Marketing DevUI" }, EngineHost.GuiDrawn);

			EngineHost.ClickGui("Marketing DevUI");
			EngineHost.RunFrames(2);
			Assert.True(Screens.Get("MarketingDevUIBlock").activeSelf);
			Assert.Contains("Current Level [1]", EngineHost.GuiDrawn);
			// Each button is clicked on a frame of its own; the labels show each toggle's state
			// before the click.
			foreach (string button in new[] { "Chromekey active (False)", "Spik AD active (False)", "reload" })
			{
				EngineHost.ClickGui(button);
				EngineHost.Frame();
			}
			Assert.Contains("Chromekey active (True)", EngineHost.GuiDrawn);
			Assert.True(AdManager.IsSkipAd);
			Assert.Empty(EngineHost.Exceptions);
			// IsSkipAd is reset by hand so that later tests run with ads.
			AdManager.IsSkipAd = false;

			EngineHost.ClickGui("close");
			EngineHost.RunFrames(2);
			Assert.False(Screens.Get("MarketingDevUIBlock").activeSelf);
			Assert.Equal(new[] { "Marketing DevUI" }, EngineHost.GuiDrawn);
		}
	}
}
