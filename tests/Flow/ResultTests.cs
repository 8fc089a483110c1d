using System.Collections.Generic;
using System.Linq;
using Model.Item.Currency;
using Model.User;
using RaldeRa.Gifts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.Flow
{
	public class ResultTests
	{
		private const int BonusLevel = 12;

		private static ResultUIScreen Results => Object.FindObjectsOfType<ResultUIScreen>(true).Single();

		private static GameObject Find(string name) => Object.FindObjectsOfType<Transform>(true).Single(t => t.name == name).gameObject;

		private static GameObject Find(string parent, string name) => Find(parent).transform.Find(name).gameObject;

		private static void Click(GameObject button) => button.GetComponent<Button>().onClick.Invoke();

		/// <summary>What the results tell the game: the exits (the multiplier's event), the no-thanks and the tool's claim or dismissal.</summary>
		private class Told
		{
			public int Exits, NoThanks;
			public BonusLevelsController.BonusLevelProgress Claimed, Dismissed;
		}

		/// <summary>
		/// The game is started and a level ends in victory: as the bomb game does, the level is kept as the current
		/// one, the results are set up with the coins profit and multiplier and opened, and their events are heard.
		/// </summary>
		private static Told Victory(int level, int multiplier, bool wheel = false, bool rateUs = false, bool bonusOffer = false, string gift = null, string data = null)
		{
			Player.ClearAdsCooldown();
			Player.Start(data);
			if (bonusOffer)
				OfferBonusTool();
			Assert.True(EngineHost.RunUntil(() => GameObject.Find("ResultsCanvas") != null, 5f), "the game scene did not load");
			RateUsManager.IsRateUsAvailable = rateUs;
			PlayerPrefs.SetInt("CurrentLevel", level);
			var told = new Told();
			Results.OnMultiplierAdClickedEvent += () => { told.Exits++; Results.Close(true); };
			Results.OnMultiplierAdNoThanksClickedEvent += () => told.NoThanks++;
			Results.OnClaimToolByAdEvent += progress => told.Claimed = progress;
			Results.OnDismissToolEvent += progress => told.Dismissed = progress;
			var gifts = gift == null ? new GiftConfig[0] : new[] { Player.Resolve<GiftsResources>().GetGiftConfig(gift) };
			Results.Setup(level, true, 20, multiplier, false, wheel, gifts);
			Results.Open(true);
			EngineHost.RunFor(0.1f);
			return told;
		}

		/// <summary>As the bomb game does after a bonus level, the user is offered the level's tool.</summary>
		private static void OfferBonusTool()
		{
			var offer = new BonusLevelsOffer();
			offer.Levels.Enqueue(new BonusLevelsOffer.BonusLevelDataModel { Level = BonusLevel, Tool = new ToolDataModel { GiftId = ScrewdriverId }, CurrentProgress = 11, CompleteProgress = 12 });
			Player.Resolve<User>().UserModel.BonusLevelsOffer = offer;
		}

		[Fact]
		public void AVictoryShowsTheCoinsAndTheirMultiplierWhichARewardedAdClaimsAndTheResultsClose()
		{
			var told = Victory(7, 3);
			Assert.True(Results.gameObject.activeSelf);
			Assert.True(Find("ClaimAdsButton").activeSelf);
			Assert.Equal("x3", Find("ClaimAdsButton", "Multiple").GetComponent<TMPro.TMP_Text>().text);
			EngineHost.RunFor(1.5f);
			Assert.Equal("60", Find("Coins3D", "Coins").GetComponent<TMPro.TMP_Text>().text);
			Assert.True(Find("VictoryPanel", "NoThanksButton").activeSelf);

			Click(Find("ClaimAdsButton"));
			EngineHost.RunFor(2.5f);

			Assert.Equal(1, told.Exits);
			Assert.Equal(0, told.NoThanks);
			Assert.False(Results.gameObject.activeSelf);
		}

		[Fact]
		public void AVictorysGiftComesFirstAndItsClaimLeadsToTheResultPanel()
		{
			Victory(7, 3, gift: "coins_100");
			var window = Object.FindObjectsOfType<GiftsManager>(true).Single();
			Assert.True(window.gameObject.activeSelf);
			Assert.False(Results.gameObject.activeSelf);

			Player.Field<Button>(window, "m_OpenButton").onClick.Invoke();
			EngineHost.RunFor(1.6f);

			Assert.Equal(100, Player.Resolve<User>().GetItem<CoinsCurrency>().Value);
			Assert.False(window.gameObject.activeSelf);
			Assert.True(Results.gameObject.activeSelf);
			Assert.True(Find("ClaimAdsButton").activeSelf);
		}

		[Fact]
		public void WithNoMultiplierTheResultsShowThePromotedGiftsTheWheelAndRateUsInTurnThenClose()
		{
			var told = Victory(PromotedLevel.Number, 1, wheel: true, rateUs: true);
			Assert.Equal(1, told.NoThanks);
			Assert.True(Find("PromoteLevelPopup").activeSelf);
			Assert.False(Find("WheelFortune").activeSelf);

			Click(Find("PromoteLevelPopup", "CloseButton"));
			Assert.True(Find("WheelFortune", "FortuneWheel").activeInHierarchy);

			Click(Find("WheelFortune", "FortuneWheel/TurnButton"));
			EngineHost.RunFor(4.5f);
			Click(Find("WheelFortune", "FortuneWheel/CloseButton"));
			EngineHost.RunFor(2.1f);
			Assert.True(Find("ResultRateUsPopup").activeSelf);
			Assert.True(Screens.Screens.Get("RateUsPopup/Root").activeSelf);
			Assert.Equal(0, told.Exits);

			Screens.Screens.Click("RateUsPopup/Root/Stars/Star3");
			EngineHost.RunFor(2.5f);
			Assert.False(Find("ResultRateUsPopup").activeSelf);
			Assert.Equal(1, told.Exits);
		}

		[Fact]
		public void ABonusLevelsToolClaimedThroughARewardedAdIsToldToTheGameAndTheOfferSaved()
		{
			string data = Player.NewDataFolder();
			var told = Victory(7, 1, bonusOffer: true, data: data);
			Assert.True(Find("BonusLevelPopup").activeSelf);

			Click(Find("ClaimByAdButton"));
			EngineHost.RunFor(2.5f);

			Assert.Equal(BonusLevel, told.Claimed.Level);
			Assert.Null(told.Dismissed);
			Assert.False(Find("BonusLevelPopup").activeSelf);
			Assert.Equal(1, told.Exits);
			Player.Start(data);
			var offer = Player.Resolve<User>().UserModel.BonusLevelsOffer;
			Assert.Empty(offer.Levels);
			Assert.Contains(BonusLevel, offer.SeenLevels);
		}

		[Fact]
		public void ABonusLevelsToolDismissedIsToldToTheGameAndTheResultsGoOnToTheirEnd()
		{
			var told = Victory(7, 1, bonusOffer: true);

			Click(Find("DismissButton"));
			EngineHost.RunFor(2.5f);

			Assert.Equal(BonusLevel, told.Dismissed.Level);
			Assert.Null(told.Claimed);
			Assert.Equal(1, told.Exits);
		}
	}
}
