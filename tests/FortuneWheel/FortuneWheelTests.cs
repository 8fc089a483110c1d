using System.Linq;
using Model.Item.Currency;
using Model.User;
using Start;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.FortuneWheel
{
	public class FortuneWheelTests
	{
		private static FortuneWheelManager Wheel => SceneManager.GetSceneByName(StartScene.FortuneWheelScene).GetRootGameObjects()
			.Select(root => root.GetComponent<FortuneWheelManager>()).First(wheel => wheel != null);

		/// <summary>Starts the game and opens the wheel of a level, as the level's end does.</summary>
		private static FortuneWheelManager Open(int level, string folder = null)
		{
			Player.Start(folder);
			var wheel = Wheel;
			wheel.gameObject.SetActive(true);
			wheel.Configure(level);
			return wheel;
		}

		private static Button TurnButton(FortuneWheelManager wheel) => Player.Field<Button>(wheel, "TurnButton");

		private static string Label(FortuneWheelManager wheel) => Player.Field<Text>(wheel, "m_spinButtonText").text;

		private static WheelItem[] Sectors(FortuneWheelManager wheel) =>
			Player.Field<GameObject>(wheel, "Circle").GetComponentsInChildren<WheelItem>();

		private static double Coins => Player.Resolve<User>().GetItem<CoinsCurrency>()?.Value ?? 0;

		/// <summary>Taps the spin button and runs until the sector's reward is shown.</summary>
		private static void Spin(FortuneWheelManager wheel)
		{
			TurnButton(wheel).onClick.Invoke();
			Assert.True(EngineHost.RunUntil(() => Player.Field<bool>(wheel, "m_ShowRewardModel"), 10f), "no reward was shown");
		}

		/// <summary>The sector under the pointer: the one whose angle the wheel's turn brings to the top.</summary>
		private static WheelItem Landed(FortuneWheelManager wheel)
		{
			float angle = (360f - Player.Field<GameObject>(wheel, "Circle").transform.localEulerAngles.z) % 360f;
			return Sectors(wheel).OrderBy(item => Mathf.Abs(Mathf.DeltaAngle(item.transform.localEulerAngles.z, angle))).First();
		}

		[Fact]
		public void AFreeWheelShowsTheSpinLabelAndEnablesTheSpinButton()
		{
			var wheel = Open(3);

			Assert.Equal("TURN", Label(wheel));
			Assert.False(Player.Field<GameObject>(wheel, "TurnButtonAdIcon").activeSelf);
			Assert.True(TurnButton(wheel).interactable);
		}

		[Fact]
		public void APaidWheelShowsItsPriceAndEnablesTheButtonOnlyWithTheCoins()
		{
			var prices = raldetraBackend.ServiceProvider.MainNativeParamsService;
			prices.UnlimitedIntervalMinimumTokenPrices = new decimal[] { 100, 200 };
			try
			{
				var wheel = Open(10);
				Assert.Contains(">100", Label(wheel));
				Assert.True(Player.Field<GameObject>(wheel, "TurnButtonAdIcon").activeSelf);
				Assert.Equal(Coins >= 100, TurnButton(wheel).interactable);

				Player.Resolve<User>().AddItem(new CoinsCurrency { Value = 150 });
				double before = Coins;
				wheel.gameObject.SetActive(false);
				wheel.gameObject.SetActive(true);
				Assert.True(TurnButton(wheel).interactable);

				Spin(wheel);
				var gift = Landed(wheel).GiftConfig as CoinsGiftConfig;
				Assert.Equal(before - 100 + (gift?.m_value ?? 0), Coins);
			}
			finally
			{
				prices.UnlimitedIntervalMinimumTokenPrices = new decimal[0];
			}
		}

		[Fact]
		public void AWheelIsBuiltFromTheLevelsGiftsWithChancesThatShareTheRoll()
		{
			var wheel = Open(3);
			var sectors = Sectors(wheel);

			var expected = StartScene.WheelGiftConfig.postLevelsWheels.First(w => w.level_number == 3).gifts;
			Assert.Equal(expected, sectors.Select(item => item.GiftConfig.m_id));
			Assert.Equal(4, sectors.Count(item => item is CoinsItem));
			Assert.IsType<SkinItem>(sectors.Single(item => item.GiftConfig is ToolsConfig));
			Assert.IsType<CharacterWheelItem>(sectors.Single(item => item.GiftConfig is CharacterGiftConfig));
			Assert.IsType<CustomizationWheelItem>(sectors.Single(item => item.GiftConfig is CustomizationGiftConfig));
			Assert.IsType<InstrumentWheelItem>(sectors.Single(item => item.GiftConfig is ModuleInstrument));
			Assert.Equal(0f, sectors[0].m_chanceMin);
			Assert.Equal(1f, sectors.Last().m_chanceMax, 4);
			for (int i = 1; i < sectors.Length; i++)
				Assert.Equal(sectors[i - 1].m_chanceMax, sectors[i].m_chanceMin);
			Assert.Equal(new[] { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f }, sectors.Select(item => Mathf.Round(item.transform.localEulerAngles.z)));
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
		public void ASpinTurnsTheWheelToASectorAndAwardsItSaved()
		{
			string folder = Player.NewDataFolder();
			var wheel = Open(3, folder);
			double before = Coins;

			Spin(wheel);

			var landed = Landed(wheel);
			Assert.Equal(landed, Player.Field<System.Collections.Generic.KeyValuePair<float, WheelItem>>(wheel, "m_targetItem").Value);
			if (landed.GiftConfig is CoinsGiftConfig coins)
				Assert.Equal(before + coins.m_value, Coins);
			else
				Assert.True(Player.Resolve<User>().HasItem(landed.GiftConfig.m_id));
			Assert.True(Player.Field<ParticleSystem>(wheel, "m_RewardOpenParticleSystem").isPlaying);
			Assert.True(Player.Field<FlyItemsSpawner>(wheel, "m_FlyItemsSpawner").IsPlaying);
			Assert.False(TurnButton(wheel).interactable);
			double after = Coins;

			Player.Start(folder);
			Assert.Equal(after, Coins);
		}

		[Fact]
		public void ASpinLandsOnTheSectorWhoseChanceRangeHoldsTheRoll()
		{
			var wheel = Open(6);
			var sectors = Sectors(wheel);
			for (int i = 0; i < sectors.Length; i++)
				sectors[i].SetChances(i == 2 ? 0f : 2f, i == 2 ? 1f : 2f);

			Spin(wheel);

			Assert.Equal(sectors[2], Landed(wheel));
			Assert.True(TurnButton(wheel).interactable);
		}

		[Fact]
		public void ASectorWhoseItemTheUserHasGivesTheAlternativeGiftInstead()
		{
			var wheel = Open(6);
			var sectors = Sectors(wheel);
			var tools = sectors.Single(item => item.GiftConfig is ToolsConfig);
			foreach (var item in sectors)
				item.SetChances(item == tools ? 0f : 2f, item == tools ? 1f : 2f);

			Player.Resolve<GetToolsGift>().Apply(tools.GiftConfig);
			double before = Coins;
			Spin(wheel);
			EngineHost.RunFor(0.5f);

			Assert.Equal(tools, Landed(wheel));
			Assert.Single(Player.Resolve<User>().GetItems<ToolsItem>());
			Assert.Equal(before + 100, Coins);
		}

		[Fact]
		public void ASectorGivesItsGiftOnceAndPlaysItsEffects()
		{
			var wheel = Open(3);
			var coinsItem = Sectors(wheel).OfType<CoinsItem>().First();
			double before = Coins;

			coinsItem.Apply();
			coinsItem.Apply();
			coinsItem.ShowFX();
			EngineHost.RunFor(0.5f);

			Assert.Equal(before + ((CoinsGiftConfig)coinsItem.GiftConfig).m_value, Coins);
			Assert.True(Player.Field<Transform>(coinsItem, "m_check").gameObject.activeSelf);
			Assert.True(Player.Field<ParticleSystem>(coinsItem, "m_explodeEffect").isPlaying);
			Assert.Equal(((CoinsGiftConfig)coinsItem.GiftConfig).m_value.ToString(), Player.Field<Text>(coinsItem, "m_amount").text);

			var skinItem = Sectors(wheel).Single(item => item.GetType() == typeof(SkinItem));
			skinItem.ShowFX();
			EngineHost.RunFor(0.5f);
			Assert.True(Player.Field<ParticleSystem>(skinItem, "m_shineEffect").isPlaying);
			Assert.Equal(new Color(1f, 0.8f, 0.2f), Player.Field<Image>(skinItem, "m_backgroundImage").color);
			Assert.Equal("wheel_tools_icon", Player.Field<Image>(skinItem, "m_image").sprite.name);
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

		[Fact]
		public void TheCloseButtonAppearsAfterItsDelayAndHidesTheWheelOnceAGiftIsShown()
		{
			var wheel = Open(3);
			var closeAnimator = Player.Field<Animator>(wheel, "m_CloseButtonAnimator");

			EngineHost.RunFor(1f);
			Assert.DoesNotContain("Close", closeAnimator.Triggers);
			EngineHost.RunFor(1.5f);
			Assert.Contains("Close", closeAnimator.Triggers);

			Player.Field<Button>(wheel, "m_CloseButton").onClick.Invoke();
			Assert.True(wheel.gameObject.activeSelf);

			// With a reward shown, the close plays the wheel's hide clip, which ends by hiding it.
			Spin(wheel);
			Player.Field<Button>(wheel, "m_CloseButton").onClick.Invoke();
			EngineHost.RunFor(0.6f);
			Assert.False(wheel.gameObject.activeSelf);
		}
	}
}
