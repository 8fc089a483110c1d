using System.Linq;
using Model.Item.Currency;
using Model.User;
using Modules.Rooms.Scripts.Configs.Gifts;
using Modules.Rooms.Scripts.View;
using Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Flow.LevelTests;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.FortuneWheel
{
	public class FortuneWheelTests
	{
		private static FortuneWheelManager Wheel => Find("WheelFortune/FortuneWheel").GetComponent<FortuneWheelManager>();

		private static Button TurnButton(FortuneWheelManager wheel) => Player.Field<Button>(wheel, "TurnButton");

		private static string Label(FortuneWheelManager wheel) => Player.Field<Text>(wheel, "m_spinButtonText").text;

		private static GameObject Circle(FortuneWheelManager wheel) => Player.Field<GameObject>(wheel, "Circle");

		private static User User => Player.Resolve<User>();

		private static double Coins => User.GetItem<CoinsCurrency>()?.Value ?? 0;

		/// <summary>The paid wheel's first price, as the backend serves it.</summary>
		private static double Price => (double)raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices[0];

		/// <summary>
		/// The player wins level 9 and takes its coins twice through the ad, or turns that down; the results end on the
		/// menu. The session's next win offers no multiplier, so its level's wheel shows.
		/// </summary>
		private static string WinLevelNine(bool doubleCoins)
		{
			string data = AtLevel(9);
			PlayLevel(data);
			SolveBomb();
			EngineHost.RunFor(1.5f);
			Click(doubleCoins ? "ClaimAdsButton" : "VictoryPanel/NoThanksButton");
			EngineHost.RunFor(5f);
			return data;
		}

		/// <summary>The player plays the menu's level and wins it; its results show the wheel.</summary>
		private static FortuneWheelManager WinWheelLevel()
		{
			Player.PlayFromMenu();
			SolveBomb();
			EngineHost.RunFor(2f);
			return Wheel;
		}

		/// <summary>The player taps the spin button; the wheel turns and shows the reward of the sector it lands on.</summary>
		private static WheelItem Spin(FortuneWheelManager wheel)
		{
			TurnButton(wheel).onClick.Invoke();
			Assert.True(EngineHost.RunUntil(() => Player.Field<bool>(wheel, "m_ShowRewardModel"), 10f), "no reward was shown");
			// The sector under the pointer: the one whose angle the wheel's turn brings to the top.
			float angle = (360f - Circle(wheel).transform.localEulerAngles.z) % 360f;
			return Circle(wheel).GetComponentsInChildren<WheelItem>().OrderBy(item => Mathf.Abs(Mathf.DeltaAngle(item.transform.localEulerAngles.z, angle))).First();
		}

		[Fact]
		public void AFreeWheelSpinsForNothingAndTheLandedGiftIsTheUsersSavedWhereItShows()
		{
			string data = WinLevelNine(false);
			Player.PickLevel(PromotedLevel.Number);
			WinWheelLevel();
			Click("PromoteLevelPopup/CloseButton");
			EngineHost.RunFor(1f);
			var wheel = Wheel;
			Assert.True(wheel.gameObject.activeInHierarchy);
			Assert.Equal("TURN", Label(wheel));
			Assert.Equal(StartScene.WheelGiftConfig.postLevelsWheels.First(w => w.level_number == PromotedLevel.Number).gifts,
				Circle(wheel).GetComponentsInChildren<WheelItem>().Select(item => item.GiftConfig.m_id));
			double before = Coins;

			WheelItem landed = Spin(wheel);
			GiftConfig gift = landed.GiftConfig;
			Assert.Equal(before + ((gift as CoinsGiftConfig)?.m_value ?? 0), Coins);
			Assert.True(gift is CoinsGiftConfig || User.HasItem(gift.GetGiftItem().Id));
			Assert.True(Player.Field<Transform>(landed, "m_check").gameObject.activeSelf);
			// An instrument won shows its model in the reward case.
			var rewardCase = Player.Field<UI3DObject>(wheel, "m_RewardUI3DObject");
			Assert.Equal(gift is ModuleInstrument, rewardCase.GetComponentsInChildren<Instrument>().Any(model => model.name.StartsWith(gift.m_id)));

			// The close hides the wheel and the results go on to the menu.
			Click("WheelFortune/FortuneWheel/CloseButton");
			EngineHost.RunFor(5f);
			Assert.False(wheel.gameObject.activeInHierarchy);
			Assert.True(Menu.mainScreen.activeSelf);
			double after = Coins;

			// At the next start the gift is kept: a decor stands in its room, a character walks and a customization shows in the workshop.
			Player.Start(data);
			Assert.Equal(after, Coins);
			Assert.True(EngineHost.RunUntil(() => Menu.mainScreen.activeSelf && Object.FindObjectOfType<RoomsView>().ActiveRoom != null, 5f));
			EngineHost.RunFrames(2);
			Assert.Equal(gift is RoomItemGiftConfig, Object.FindObjectOfType<RoomItemPoint>().currentState == RoomItemPoint.State.Placed);
			Click("MenuScreen/Main/GiftShopButton");
			EngineHost.Frame();
			Assert.Equal(gift is CharacterGiftConfig, Object.FindObjectsOfType<CharacterView>(true).Single(view => view.name == "character_robot").gameObject.activeSelf);
			Assert.Equal(gift is CustomizationGiftConfig, Object.FindObjectOfType<UpdatingCustomEnvironment>().transform.childCount > 0);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void APaidWheelShowsItsPriceAndASpinTakesItInCoins()
		{
			WinLevelNine(true);
			var wheel = WinWheelLevel();
			Assert.Contains(">" + Price, Label(wheel));
			Assert.True(Player.Field<GameObject>(wheel, "TurnButtonAdIcon").activeSelf);
			double before = Coins;
			Assert.True(before >= Price);

			GiftConfig gift = Spin(wheel).GiftConfig;
			Assert.Equal(before - Price + ((gift as CoinsGiftConfig)?.m_value ?? 0), Coins);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void WithTooFewCoinsThePaidWheelRefusesTheSpinAndTheVictoryPanelsCloseLeavesIt()
		{
			WinLevelNine(false);
			var wheel = WinWheelLevel();
			double before = Coins;
			Assert.True(before < Price);
			Assert.False(TurnButton(wheel).interactable);

			TurnButton(wheel).onClick.Invoke();
			EngineHost.RunFor(5f);
			Assert.Equal(0f, Circle(wheel).transform.localEulerAngles.z);
			Assert.Equal(before, Coins);
			// With no gift shown, the wheel's close keeps the wheel.
			Click("WheelFortune/FortuneWheel/CloseButton");
			EngineHost.RunFor(1f);
			Assert.True(wheel.gameObject.activeInHierarchy);

			Click("VictoryPanel/CloseButton");
			EngineHost.RunFor(2f);
			Assert.True(Menu.mainScreen.activeSelf);
			Assert.Equal(11, PlayerPrefs.GetInt("CurrentLevel"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheConfigSaysWhichLevelsHaveAWheelAndHowManySpinsEachGives()
		{
			var config = StartScene.WheelGiftConfig;

			Assert.Equal(3, config.TriggerLevel);
			Assert.True(config.HasWheelForLevel(6));
			Assert.False(config.HasWheelForLevel(4));
			var wheels = config.postLevelsWheels;
			Assert.Equal(config.m_maxTurnWheelCountFree, config.GetSpinCount(wheels[0]));
			Assert.Equal(2, config.GetSpinCount(wheels[1]));
			Assert.Equal(config.m_maxTurnWheelCount, config.GetSpinCount(wheels[2]));
		}

		[Fact]
		public void TheProgressBarFillsToTheLevelsShareOfTheWayToTheNextWheelAndReportsWhenFull()
		{
			Player.Start();
			var bar = Object.FindObjectOfType<WheelProgressBar>();
			bool finished = false;

			bar.Show(5, 1f, () => finished = true);
			EngineHost.RunFor(1.2f);
			Assert.True(finished);
			Assert.Equal(2f / 3f, Player.Field<Image>(bar, "m_progress").fillAmount, 3);
			Assert.Equal("67%", Player.Field<Text>(bar, "m_progressPercent").text);

			bar.Show(6, 1f);
			EngineHost.RunFor(1.2f);
			Assert.Equal(1f, Player.Field<Image>(bar, "m_progress").fillAmount);
		}
	}
}
