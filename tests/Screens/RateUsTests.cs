/*
 * Plays the rate-us popup. Five stars show the thank-you view, close the popup about four seconds
 * later (1.5 + 2.5), call the close callback and open the store link. The answer outlasts a
 * restart, so the popup is no longer offered. Fewer stars close it within half a second, open
 * nothing and leave it available.
 */
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests.Screens
{
	public class RateUsTests
	{
		[Fact]
		public void FiveStarsThankOpenTheStoreAndThePopupIsNotShownAgain()
		{
			string data = Player.NewDataFolder();
			Screens.Start(data);
			bool closed = false;

			Object.FindObjectOfType<ShowIosRateUs>().Show();
			RateUsManager.ShowRateUsPopup(StartScene.AppLink, () => closed = true);
			Assert.True(Screens.Get("RateUsPopup/Root").activeSelf);

			Screens.Click("RateUsPopup/Root/Stars/Star5");
			EngineHost.RunFor(1.5f);
			Assert.True(Screens.Get("RateUsPopup/Root/ThankYou").activeSelf);
			Assert.False(closed);
			EngineHost.RunFor(2.5f);
			Assert.False(Screens.Get("RateUsPopup/Root").activeSelf);
			Assert.True(closed);
			Assert.Equal(StartScene.AppLink, Application.OpenedUrls.Last());

			// Restarting on the same data folder checks that the five-star answer was stored, not
			// only held in memory.
			Screens.Start(data);
			Assert.False(RateUsManager.IsRateUsAvailable);
			RateUsManager.ShowRateUsPopup(StartScene.AppLink);
			Assert.False(Screens.Get("RateUsPopup/Root").activeSelf);
		}

		[Fact]
		public void FewerStarsCloseThePopupAndItStaysDue()
		{
			Screens.Start();
			int opened = Application.OpenedUrls.Count;
			RateUsManager.ShowRateUsPopup(StartScene.AppLink);

			Screens.Click("RateUsPopup/Root/Stars/Star3");
			EngineHost.RunFor(0.5f);

			Assert.False(Screens.Get("RateUsPopup/Root").activeSelf);
			Assert.Equal(opened, Application.OpenedUrls.Count);
			Assert.True(RateUsManager.IsRateUsAvailable);
		}
	}
}
