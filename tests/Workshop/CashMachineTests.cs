/*
 * Tests the workshop's cash machine. AwayFor moves the production start time back by the given
 * minutes and runs one frame, and Tap taps the machine where the workshop camera shows it. Income
 * grows with the levels and characters up to caps. A tap opens the income popup: close takes the
 * income once and restarts production, while collect takes three times the income after a rewarded
 * video, when one is available.
 */
using System;
using System.Linq;
using Model.Item.Currency;
using Model.Item.Workshop;
using Model.User;
using Modules.Workshop.Scripts.Views;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Game.Tests.Workshop.WorkshopPlayer;

namespace Game.Tests.Workshop
{
	public class CashMachineTests
	{
		private static CashMachineCalculation Machine => Object.FindObjectOfType<CashMachineCalculation>();

		private static PassiveIncomePopup Popup => Machine.IncomePopup;

		/// <summary>
		/// Reads 0 while the user has no coins item.
		/// </summary>
		private static double Coins => Player.Resolve<User>().GetItem<CoinsCurrency>()?.Value ?? 0;

		private static Button PopupButton(string name) => Popup.transform.Find(name).GetComponent<Button>();

		/// <summary>The player was away for the minutes: the workshop started producing that long ago.</summary>
		private static void AwayFor(double minutes)
		{
			Data.StartProduceTime = DateTime.Now.AddMinutes(-minutes);
			EngineHost.Frame();
		}

		/// <summary>Where the workshop's camera shows the middle of the cash machine.</summary>
		private static Vector2 OnScreen => WorkshopCamera.WorldToScreenPoint(Machine.transform.position);

		private static void Tap()
		{
			Lean.Touch.LeanTouch.Tap(OnScreen);
			EngineHost.Frame();
		}

		[Fact]
		public void IncomeAccruesAtTheLevelsRatesUpToTheirCapsAndShowsInTheProfitAndIncomeViews()
		{
			StartWorkshop();
			var profit = Object.FindObjectOfType<CashProfitView>();
			var incomeText = Machine.GetComponentInChildren<TextMeshPro>(true);

			// Two minutes give 30, so 15 a minute. A hundred minutes give 150 rather than the 1500
			// that rate would reach, so the income stops at a cap. The profit icon's sprite
			// follows the amount: profit_0 at 30 and profit_50 at 150.
			AwayFor(2);
			Assert.Equal(30, profit.CurrentValue);
			Assert.Equal("30", Player.Field<TMP_Text>(profit, "_profitText").text);
			Assert.Equal("profit_0", Player.Field<Image>(profit, "_icon").sprite.name);
			Assert.Equal("+30", incomeText.text);
			Assert.True(incomeText.gameObject.activeSelf);
			EngineHost.RunFor(1.6f);
			Assert.False(incomeText.gameObject.activeSelf);

			AwayFor(100);
			Assert.Equal(150, profit.CurrentValue);
			Assert.Equal("profit_50", Player.Field<Image>(profit, "_icon").sprite.name);

			// With both levels set to 1 and the robot added, UpdateSetting lets the machine take
			// the new setting before the next hundred minutes. Those minutes then give the three
			// summed parts, 600.
			Data.Level.Value = 1;
			Data.CashMachine.Level = 1;
			Player.Resolve<User>().AddItem(new CharacterItem { Id = "character_robot", m_incomeValue = 6, m_incomePeriod = 2 });
			Machine.UpdateSetting();
			AwayFor(100);
			Assert.Equal(200 + 100 + 300, profit.CurrentValue);
			Assert.Equal("profit_200", Player.Field<Image>(profit, "_icon").sprite.name);
		}

		[Fact]
		public void ATapOpensThePopupAndCloseTakesTheIncomeOnceSavesAndFliesTheCoins()
		{
			string folder = Player.NewDataFolder();
			StartWorkshop(folder);
			AwayFor(2);

			Tap();

			Assert.True(Popup.IsShowed && Popup.gameObject.activeSelf);
			Assert.Same(Popup, Object.FindObjectOfType<WorkshopView>().IncomePopup);
			Assert.Equal("30", Player.Field<TMP_Text>(Popup, "m_incomeText").text);
			Assert.Equal("90", Player.Field<TMP_Text>(Popup, "m_incomeTextx3").text);
			// The close button's back image stays hidden on the first frame and shows only after
			// about two seconds.
			var closeBack = Player.Field<Image>(Popup, "m_closeButtonBack").gameObject;
			EngineHost.Frame();
			Assert.False(closeBack.activeSelf);
			EngineHost.RunFor(2.1f);
			Assert.True(closeBack.activeSelf);

			// Closing pays 30 once and moves the production start to now, checked within the last
			// five seconds.
			PopupButton("CloseButton").onClick.Invoke();

			Assert.Equal(30, Coins);
			Assert.False(Popup.gameObject.activeSelf);
			Assert.InRange(Data.StartProduceTime, DateTime.Now.AddSeconds(-5), DateTime.Now);
			var spawner = Object.FindObjectOfType<FlyItemsSpawner>();
			Assert.True(spawner.IsPlaying);
			Assert.True(EngineHost.RunUntil(() => !spawner.IsPlaying, 3f));
			DateTime restarted = Data.StartProduceTime;

			// A restart on the same folder keeps both the coins and that start time, so nothing is
			// paid twice.
			StartWorkshop(folder);
			Assert.Equal(30, Coins);
			Assert.Equal(restarted, Data.StartProduceTime);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void CollectTakesTheTripleThroughARewardedVideo()
		{
			StartWorkshop();
			AwayFor(2);
			Tap();
			EngineHost.Frame();
			Assert.True(Player.Field<CanvasGroup>(Popup, "m_collectButton").interactable);

			PopupButton("CollectButton").onClick.Invoke();
			// Two frames later the triple, 3 × 30 = 90, is paid and the popup is gone.
			EngineHost.RunFrames(2);

			Assert.Equal(90, Coins);
			Assert.False(Popup.gameObject.activeSelf);
		}

		[Fact]
		public void WithNoVideoTheTripleIsNotToBeHadAndTheCloseButtonShowsAtOnce()
		{
			StartWorkshop();
			IronSource.Agent.HasFill = false;
			AwayFor(2);
			Tap();
			EngineHost.Frame();
			Assert.False(Player.Field<CanvasGroup>(Popup, "m_collectButton").interactable);

			// With no video to show, collect pays nothing and leaves the popup up, with its close
			// button already visible.
			PopupButton("CollectButton").onClick.Invoke();
			EngineHost.Frame();

			Assert.Equal(0, Coins);
			Assert.True(Popup.gameObject.activeSelf);
			Assert.True(Player.Field<Image>(Popup, "m_closeButtonBack").gameObject.activeSelf);
			// The collect button becomes interactable as soon as fill returns, with no frame run.
			IronSource.Agent.HasFill = true;
			Assert.True(Player.Field<CanvasGroup>(Popup, "m_collectButton").interactable);
		}

		[Fact]
		public void TheTutorialPopupGivesTheTripleWithoutAVideo()
		{
			StartWorkshop();
			IronSource.Agent.HasFill = false;
			AwayFor(2);

			Machine.ShowTutorialPopup();
			EngineHost.Frame();
			Assert.False(Player.Field<Image>(Popup, "m_iconVideoX3").gameObject.activeSelf);
			Assert.True(Player.Field<CanvasGroup>(Popup, "m_collectButton").interactable);
			PopupButton("CollectButton").onClick.Invoke();

			Assert.Equal(90, Coins);
		}

		[Fact]
		public void ATapOverTheInterfaceOrHeldBackByTheBlockerOpensNothing()
		{
			StartWorkshop();
			AwayFor(2);
			// The profit icon is moved over the machine's screen point and enlarged, so the tap
			// falls on the interface instead.
			var icon = (RectTransform)Player.Field<Image>(Object.FindObjectOfType<CashProfitView>(), "_icon").transform;
			icon.position = OnScreen;
			icon.sizeDelta = new Vector2(200f, 80f);

			Tap();
			Assert.False(Popup.gameObject.activeSelf);

			icon.position = new Vector3(-1000f, 0f, 0f);
			// A Blocker created with CanShow false is injected into the machine through
			// WorkshopContainer, and the popup opens only once CanShow is set.
			var blocker = new GameObject("Blocker").AddComponent<Blocker>();
			WorkshopContainer.Inject(Machine);
			Tap();
			Assert.False(Popup.gameObject.activeSelf);

			blocker.CanShow = true;
			Tap();
			Assert.True(Popup.gameObject.activeSelf);
		}

		[Fact]
		public void TheOpenButtonOpensThePopupButNotDuringALevel()
		{
			StartWorkshop();
			AwayFor(2);
			Button open = Object.FindObjectsOfType<Button>().Single(b => b.name == "OpenCashMachineButton");

			open.onClick.Invoke();
			Assert.True(Popup.gameObject.activeSelf);
			PopupButton("CloseButton").onClick.Invoke();
			Assert.Equal(30, Coins);

			// In a level started from the menu, the open button neither shows the popup nor pays.
			Player.PlayFromMenu();
			AwayFor(2);
			open.onClick.Invoke();
			EngineHost.Frame();

			Assert.False(Popup.gameObject.activeSelf);
			Assert.Equal(30, Coins);
		}

		[Fact]
		public void AWorkshopLevelWithoutIncomeShowsNotEnoughMoneyInsteadOfThePopup()
		{
			StartWorkshop();
			AwayFor(2);
			// Level 0's income is set to 0 in the view's config, and UpdateSetting makes the
			// machine use the new value.
			Player.Field<CALRIRO.Model.WorkshopConfig>(Object.FindObjectOfType<WorkshopView>(), "m_config").GetLevel(0).m_incomeValue = 0;
			Machine.UpdateSetting();

			Tap();
			EngineHost.Frame();

			Assert.False(Popup.gameObject.activeSelf);
			Assert.Equal("Not Enough Money", Object.FindObjectOfType<global::UI.Views.Panels.NotificationPanelView>().GetComponentInChildren<TMP_Text>().text);
		}

		/// <summary>
		/// Gives the machine's blocker interface an answer that a test can switch on and off.
		/// </summary>
		private class Blocker : MonoBehaviour, CashMachineCalculation.IPassiveIncomeBlocker
		{
			public bool CanShow;

			public bool IsCanShowPopup => CanShow;
		}
	}
}
