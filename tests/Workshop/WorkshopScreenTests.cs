/*
 * Drives the workshop screen, shown through ModulesController after StartWorkshop, and reads the
 * view's private fields by name. SetCoins adds a coins item when the user has none, then sets its
 * value; GiveRobot adds a rare robot character with its own income. The tests cover the upgrade,
 * coefficient and cash machine cards and prices, and buying and saving. They also cover the close
 * and play buttons, a character's walk, the one-time hint, entity upgrades through bubbles and the
 * level skin screen.
 */
using System.Linq;
using CALRIRO.Model;
using Cinemachine;
using I2.Loc;
using Model;
using Model.Item.Currency;
using Model.Item.Workshop;
using Model.User;
using RaldeRa.Workshop;
using Storage;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;
using static Game.Tests.Workshop.WorkshopPlayer;

namespace Game.Tests.Workshop
{
	public class WorkshopScreenTests
	{
		private static WorkshopView View => Object.FindObjectOfType<WorkshopView>();

		private static User User => Player.Resolve<User>();

		private static CoinsCurrency Coins => (CoinsCurrency)User.GetItem<CoinsCurrency>();

		private static void SetCoins(double value)
		{
			if (Coins == null)
				User.AddItem(new CoinsCurrency());
			Coins.Value = value;
		}

		private static void ShowWorkshop()
		{
			Player.Resolve<ModulesController>().ShowModule(WorkshopView.ModuleName);
			EngineHost.Frame();
		}

		private static string Text(string field) => Player.Field<TextMeshProUGUI>(View, field).text;

		private static Button ViewButton(string field) => Player.Field<Button>(View, field);

		private static void Click(string field) => ViewButton(field).onClick.Invoke();

		/// <summary>
		/// Finds the named child of the given component and clicks its Button, for popups and
		/// screens whose buttons are not view fields.
		/// </summary>
		private static void Click(Component parent, string child) => parent.transform.Find(child).GetComponent<Button>().onClick.Invoke();


		private static void GiveRobot() =>
			User.AddItem(new CharacterItem { Id = "character_robot", m_incomeValue = 6, m_incomePeriod = 2, characterRare = CharacterItem.ECharacterRare.rare });

		[Fact]
		public void OnShowTheCardsTheIncomeTheDecorAndTheCharactersFollowTheWorkshop()
		{
			StartWorkshop();
			SetCoins(150);
			GiveRobot();

			ShowWorkshop();

			Assert.True(View.IsShowed.Value);
			// At level 0 the upgrade card shows level 1 and price 100, which the 150 coins cover.
			Assert.Equal("1", Text("m_textUpgradeLevel"));
			Assert.Equal("100", Text("m_textUpgradePrice"));
			Assert.Equal("upgrade", Text("m_textUpgradeText"));
			Assert.True(ViewButton("m_buttonUpgrade").interactable);
			Assert.Equal("50", Text("m_textCoefPrice"));
			Assert.Equal("Not_enough_money", Text("m_textCoefText"));
			Assert.False(ViewButton("m_buttonCoef").interactable);
			Assert.Equal("150", Text("m_textCashMachinePrice"));
			Assert.True(Player.Field<GameObject>(View, "m_buttonCashMachineRewardUI").activeSelf);
			Assert.False(Player.Field<GameObject>(View, "m_buttonUpgradeRewardUI").activeSelf);
			// 10 a minute from the workshop, 5 from the cash machine, 3 from the robot: 0.3 a second.
			Assert.Equal("0.3", Player.Field<LocalizationParamsManager>(View, "m_incomeCounter").GetParameterValue("count"));
			// The decor under WorkshopItem must include a child whose name starts with Workshop0.
			Assert.Contains(GameObject.Find("WorkshopItem").transform.Cast<Transform>(), child => child.name.StartsWith("Workshop0"));
			var robot = Object.FindObjectOfType<CharacterView>();
			// The character view is named after the item's id.
			Assert.Equal("character_robot", robot.name);
			Assert.Empty(EngineHost.Exceptions);

			Player.Resolve<ModulesController>().Back();
			Data.Level.Value = 3;
			ShowWorkshop();
			// Level 3 shows as 4, because the card text is one above the level (0 shows 1). At
			// that level the card reads MAX and its button is disabled.
			Assert.Equal("MAX", Text("m_textUpgradeText"));
			Assert.Equal("4", Text("m_textUpgradeLevel"));
			Assert.False(ViewButton("m_buttonUpgrade").interactable);
		}

		[Fact]
		public void TheUpgradeButtonsTakeThePriceRaiseTheLevelSaveAndMoveTheCameraAndAVideoUpgradesAfterTheAd()
		{
			StartWorkshop();
			ShowWorkshop();
			int upgraded = -1;
			// Records the level carried by each MainWorkshopUpgradedSignal; -1 means none was
			// sent.
			WorkshopContainer.Resolve<SignalBus>().Subscribe<MainWorkshopUpgradedSignal>(signal => upgraded = signal.Level);
			SetCoins(1000);
			// The poster of levels 2 and 3 is hidden below them.
			GameObject poster = GameObject.Find("WorkshopItem").GetComponentInChildren<DynamicObject>(true).gameObject;
			Assert.False(poster.activeSelf);

			// 1000 - 100 = 900. The upgrade takes its price, raises the level to 1, saves it under
			// the Workshop key and switches the last virtual camera to Level2Camera.
			Click("m_buttonUpgrade");

			Assert.Equal(900, Coins.Value);
			Assert.Equal(1, Data.Level.Value);
			Assert.Equal(1, Assert.IsType<WorkshopData>(Player.Resolve<IStorage>().Load<object>("Workshop")).Level.Value);
			Assert.True(Player.Field<ParticleSystem>(View, "m_fxPlayerUpdate").isPlaying);
			Assert.Equal("Level2Camera", Player.Field<CinemachineVirtualCamera>(View, "m_LastCinemachineVirtualCamera").name);
			Assert.Equal(1, upgraded);

			// The coefficient then costs 200 (900 → 700) and the cash machine 150 (700 → 550).
			Click("m_buttonCoef");
			Assert.Equal(700, Coins.Value);
			Assert.Equal(1, Data.LevelCoefficient.Value);
			Click("m_buttonCashMachine");
			Assert.Equal(550, Coins.Value);
			Assert.Equal(1, Data.CashMachine.Level);
			Assert.True(Player.Field<ParticleSystem>(View, "m_fxCashMachineUpdate").isPlaying);

			// Level 2 is offered through a video: it is bought once the video has been watched.
			Assert.True(Player.Field<GameObject>(View, "m_buttonUpgradeRewardUI").activeSelf);
			Player.Field<GameObject>(View, "m_buttonUpgradeRewardUI").GetComponent<Button>().onClick.Invoke();
			// 550 - 300 = 250: after the video, the level 2 upgrade still takes its coin price.
			Assert.Equal(250, Coins.Value);
			Assert.Equal(2, Data.Level.Value);
			Assert.Equal(2, upgraded);
			// Reaching level 2 shows the poster that was hidden until now.
			Assert.True(poster.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void WithoutEnoughCoinsTheUpgradeButtonTakesNothing()
		{
			StartWorkshop();
			ShowWorkshop();
			// 99 is one short of the 100 upgrade price, and every value must stay at its start.
			SetCoins(99);

			Click("m_buttonUpgrade");
			Click("m_buttonCoef");
			Click("m_buttonCashMachine");

			Assert.Equal(99, Coins.Value);
			Assert.Equal(0, Data.Level.Value);
			Assert.Equal(0, Data.LevelCoefficient.Value);
			Assert.Equal(0, Data.CashMachine.Level);
		}

		[Fact]
		public void CloseHidesAndResetsTheWorkshopAndPlayGoesBackToTheMenu()
		{
			StartWorkshop();
			ShowWorkshop();
			var ui = Player.Field<GameObject>(View, "workshopUiRoot");
			Assert.True(ui.activeSelf);

			Click(ui.transform, "CloseButton");

			Assert.False(ui.activeSelf);
			Assert.False(View.IsShowed.Value);
			Assert.True(Player.Field<CinemachineVirtualCamera>(View, "m_ToGameCinemachineVirtualCamera").enabled);

			// Shown again, the play button hides the screen the same way.
			ShowWorkshop();
			Click(ui.transform, "PlayButton");
			Assert.False(ui.activeSelf);
			Assert.False(View.IsShowed.Value);
		}

		[Fact]
		public void ACharacterAppearsThenTurnsTowardEachOfItsPoints()
		{
			StartWorkshop();
			GiveRobot();
			ShowWorkshop();
			var robot = Object.FindObjectOfType<CharacterView>();
			var animator = robot.GetComponent<Animator>();

			// The robot appears about a second after the workshop shows, with its particles
			// playing while the mesh is hidden. It then starts walking at animator speed 0.6.
			Assert.False(robot.GetComponent<MeshRenderer>().enabled);
			Assert.True(robot.GetComponentInChildren<ParticleSystem>().isPlaying);
			EngineHost.RunFor(1.1f);
			Assert.True(robot.GetComponent<MeshRenderer>().enabled);
			Assert.Contains("Walk", animator.Triggers);
			Assert.Equal(0.6f, animator.speed, 3);

			// It turns to 90 degrees within eight seconds and stops its animator a moment later,
			// then turns on to 270 within twelve more.
			Assert.True(EngineHost.RunUntil(() => Mathf.Abs(robot.transform.rotation.eulerAngles.y - 90f) < 0.1f, 8f));
			EngineHost.RunFor(0.1f);
			Assert.Equal(0f, animator.speed);
			Assert.True(EngineHost.RunUntil(() => Mathf.Abs(robot.transform.rotation.eulerAngles.y - 270f) < 0.1f, 12f));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheUpgradeHintShowsOnceAndHidesForGood()
		{
			string folder = Player.NewDataFolder();
			StartWorkshop(folder);
			ShowWorkshop();
			var tutorial = Object.FindObjectOfType<Tutorial>();
			var hint = tutorial.transform.Find("Hint").gameObject;
			Assert.False(hint.activeSelf);
			// The hint waits about two seconds before it shows.
			EngineHost.RunFor(2.1f);
			Assert.True(hint.activeSelf);

			// OK hides the hint within a second and stores TUTORIAL_1 as 1 in PlayerPrefs. After a
			// restart on the same folder, the hint does not show again.
			Click(hint.transform, "OkButton");
			EngineHost.RunFor(1.1f);
			Assert.False(hint.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL_1"));

			StartWorkshop(folder);
			ShowWorkshop();
			EngineHost.RunFor(2.1f);
			Assert.False(Object.FindObjectOfType<Tutorial>().transform.Find("Hint").gameObject.activeSelf);
		}

		[Fact]
		public void ABubbleOpensItsEntitysPopupWhereBuyingRaisesTheEntityAndMovesTheProgressBar()
		{
			StartWorkshop();
			ShowWorkshop();
			var bubble = Object.FindObjectOfType<UpgradeBubble>();
			Assert.NotNull(bubble);
			// 150 coins cover the first toolbox level's 100, leaving 50.
			SetCoins(150);

			bubble.GetComponent<Button>().onClick.Invoke();
			var popup = Object.FindObjectOfType<UpgradeEntityPopup>();
			Assert.Equal("100", popup.transform.Find("CurrencyButton").GetComponentInChildren<Text>().text);
			Click(popup, "CurrencyButton");
			EngineHost.Frame();

			Assert.Equal(50, Coins.Value);
			Assert.Equal(1, Data.GetToolboxLevel());
			// The saved workshop data keys entity levels by id, here toolbox.
			Assert.Equal(1, Assert.IsType<WorkshopData>(Player.Resolve<IStorage>().Load<object>("Workshop")).EntityLevels["toolbox"]);
			// One entity upgrade fills the level progress bar halfway.
			Assert.Equal(0.5f, Object.FindObjectOfType<UpgradeLevelProgressBar>().GetComponentInChildren<Slider>().value, 3);
			Assert.Null(Object.FindObjectOfType<UpgradeEntityPopup>());

			// The next level costs 200: the popup stays and nothing is taken.
			Object.FindObjectOfType<UpgradeBubble>().GetComponent<Button>().onClick.Invoke();
			Click(Object.FindObjectOfType<UpgradeEntityPopup>(), "CurrencyButton");
			Assert.Equal(50, Coins.Value);
			Assert.Equal(1, Data.GetToolboxLevel());
			Assert.NotNull(Object.FindObjectOfType<UpgradeEntityPopup>());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheLevelSkinScreenGivesTheSkinForAVideoOrCoinsAndUsesTheSkinsReceived()
		{
			StartWorkshop();
			ShowWorkshop();
			var bar = Object.FindObjectOfType<UpgradeLevelProgressBar>().GetComponent<Button>();

			bar.onClick.Invoke();
			var screen = Object.FindObjectOfType<UpgradeLevelScreen>();
			// Skin 1 is offered through a video only.
			Assert.True(screen.transform.Find("AdButton").gameObject.activeSelf);
			Assert.False(screen.transform.Find("CurrencyButton").gameObject.activeSelf);
			Assert.Equal("cashbox_passive_income x1.5", screen.transform.Find("Perk").GetComponent<Text>().text);
			// ClearAdsCooldown runs around each video, so the next AdButton press can play one at
			// once.
			Player.ClearAdsCooldown();
			Click(screen, "AdButton");
			Player.ClearAdsCooldown();
			// The watched video gives skin 1 and makes it current.
			Assert.Equal(1, Data.CurrentLevelSkin.Value);
			Assert.True(Data.IsLevelSkinReceived(1));
			// A second video on the same screen gives no skin past the one it offered.
			Click(screen, "AdButton");
			Player.ClearAdsCooldown();
			Assert.Equal(1, Data.CurrentLevelSkin.Value);
			Click(screen, "CloseButton");
			EngineHost.Frame();

			// At experience progress 200 the next screen offers skin 2 for coins: 900 - 400 = 500.
			User.Experience.Progress.Value = 200;
			SetCoins(900);
			bar.onClick.Invoke();
			screen = Object.FindObjectOfType<UpgradeLevelScreen>();
			Assert.Equal("total_passive_income x2", screen.transform.Find("Perk").GetComponent<Text>().text);
			// The coin screen offers coins only: no video button that would take them.
			Assert.False(screen.transform.Find("AdButton").gameObject.activeSelf);
			Click(screen, "CurrencyButton");
			Assert.Equal(500, Coins.Value);
			Assert.Equal(2, Data.CurrentLevelSkin.Value);
			Assert.Equal("500", screen.transform.Find("LeftPanel/Coins").GetComponent<Text>().text);
			// A second tap buys nothing more.
			Click(screen, "CurrencyButton");
			Assert.Equal(500, Coins.Value);
			Assert.Equal(2, Data.CurrentLevelSkin.Value);
			Click(screen, "CloseButton");
			EngineHost.Frame();

			bar.onClick.Invoke();
			screen = Object.FindObjectOfType<UpgradeLevelScreen>();
			// With skin 2 received, PreviousButton steps back to skin 1, and UseButton selects it
			// without taking coins.
			Assert.True(screen.transform.Find("UseButton").gameObject.activeSelf);
			Click(screen, "PreviousButton");
			Assert.Equal("cashbox_passive_income x1.5", screen.transform.Find("Perk").GetComponent<Text>().text);
			Click(screen, "UseButton");
			var skin = Player.Field<UpgradeWorkshopConfig>(Object.FindObjectOfType<UpgradeWorkshop>(), "workshopConfig").GetLevelSkin(1);
			Assert.Equal("skin1", skin.materials[0].material.mainTexture.name);
			Assert.Equal(500, Coins.Value);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
