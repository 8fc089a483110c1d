/*
 * Drives a won level through the results and checks which screen follows each answer. The promoted
 * level shows its gifts popup before the rate-us popup, and the bonus-levels tool is saved only
 * when it is claimed. WinLevel gets a save from AtLevel, sets the rate-us flag and saves the prefs
 * before PlayLevel, then solves the bomb and waits for the multiplier offer to end. The bonus
 * tests start the player again on the same data to read what was kept.
 */
using Model.User;
using UnityEngine;
using Xunit;
using static Game.Tests.Flow.LevelTests;

namespace Game.Tests.Flow
{
	/// <summary>The results of a level won in the level loop, past the coins' multiplier.</summary>
	public class ResultTests
	{
		/// <summary>The player wins the level and lets the coins' multiplier offer run out (the menu's rate-us not yet answered or answered).</summary>
		private static string WinLevel(int level, bool rateUs = false)
		{
			string data = AtLevel(level);
			RateUsManager.IsRateUsAvailable = rateUs;
			// Saves the prefs before the level is played, so anything written to them so far is on
			// disk when PlayLevel loads the data.
			PlayerPrefs.Save();
			PlayLevel(data);
			SolveBomb();
			// Every test goes straight to the popup that follows the multiplier, so these four
			// seconds must cover the whole offer.
			EngineHost.RunFor(4f);
			return data;
		}

		[Fact]
		public void TheResultsShowThePromotedGiftsThenRateUsThenTheMenu()
		{
			WinLevel(Start.StartScene.PromotedLevel.Number, rateUs: true);
			Assert.True(Find("PromoteLevelPopup").activeSelf);
			Assert.False(Find("ResultRateUsPopup").activeSelf);

			Click("PromoteLevelPopup/CloseButton");
			Assert.False(Find("PromoteLevelPopup").activeSelf);
			Assert.True(Find("ResultRateUsPopup").activeSelf);
			Assert.True(Screens.Screens.Get("RateUsPopup/Root").activeSelf);

			Screens.Screens.Click("RateUsPopup/Root/Stars/Star3");
			// After a three-star answer, the 2.5 seconds let the rate-us popup close before the
			// menu is checked.
			EngineHost.RunFor(2.5f);
			Assert.False(Find("ResultRateUsPopup").activeSelf);
			Assert.True(Menu.mainScreen.activeSelf);
		}

		[Fact]
		public void ABonusLevelsToolDismissedIsNotSavedAndTheResultsGoOnToTheMenu()
		{
			string data = WinLevel(11);
			Click("WheelFortune/FortuneWheel/CloseButton");
			EngineHost.RunFor(2f);

			Click("DismissButton");
			EngineHost.RunFor(2.5f);
			Assert.False(Find("BonusLevelPopup").activeSelf);
			Assert.True(Menu.mainScreen.activeSelf);

			// A new start on the same data folder reads what was saved, not what the current
			// player holds in memory.
			Player.Start(data);
			Assert.DoesNotContain(12, Player.Resolve<User>().UserModel.ConfirmedBonusLevels);
		}

		[Fact]
		public void ABonusLevelsToolOfferedAgainIsClaimedOnceAndSaved()
		{
			string data = WinLevel(11);
			Click("WheelFortune/FortuneWheel/CloseButton");
			EngineHost.RunFor(2f);
			Click("DismissButton");
			EngineHost.RunFor(2.5f);

			// A second win of level 11 offers the tool again. This time it is claimed by ad, which
			// is what puts level 12 into the saved list.
			Player.PickLevel(11);
			Player.PlayFromMenu();
			SolveBomb();
			EngineHost.RunFor(4f);
			Click("ClaimByAdButton");
			EngineHost.RunFor(2.5f);

			Assert.Empty(EngineHost.Exceptions);
			Assert.True(Menu.mainScreen.activeSelf);
			Player.Start(data);
			Assert.Contains(12, Player.Resolve<User>().UserModel.ConfirmedBonusLevels);
		}
	}
}
