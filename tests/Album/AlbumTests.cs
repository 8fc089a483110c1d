/*
 * Opens the album screen through the ModulesController and checks its tabs, its pages of cells,
 * unlocking with coins or a rewarded ad, equipping, paging, the camera drag, the layout, the shake
 * animation and closing. Private fields of the screen and its cells are read with Player.Field.
 * Cells returns only the open tab's map from album item to cell, so the lookups always follow the
 * tab that is currently selected. Items are given to the user the same way their gift config gives
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Tests.Flow;
using MetaAlbum.Commands;
using MetaAlbum.Model;
using Model.Item.Currency;
using Model.User;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Game.Tests.Album
{
	public class AlbumTests
	{
		/// <summary>Opens the album as the menu does, and lets its screen start.</summary>
		private static AlbumUIManager OpenAlbum()
		{
			// After ShowModule, one frame is run so the screen's start has built the cells before
			// the screen is looked up.
			Player.Resolve<ModulesController>().ShowModule(Start.StartScene.AlbumScene);
			EngineHost.Frame();
			return Object.FindObjectOfType<AlbumUIManager>();
		}

		/// <summary>
		/// m_giftsCells is keyed first by tab index and then by album item; the current tab index
		/// picks the inner map.
		/// </summary>
		private static Dictionary<AlbumConfig.AlbumItem, AlbumCellUIController> Cells(AlbumUIManager screen) =>
			Player.Field<Dictionary<int, Dictionary<AlbumConfig.AlbumItem, AlbumCellUIController>>>(screen, "m_giftsCells")
				[Player.Field<int>(screen, "m_CurrentTabIndex")];

		private static AlbumCellUIController Cell(AlbumUIManager screen, string itemId) =>
			Cells(screen).Single(pair => pair.Key.giftConfig.m_id == itemId).Value;

		private static AlbumConfig.AlbumItem Item(string itemId) => Player.Resolve<AlbumConfig>().GetAlbumItem(itemId);

		/// <summary>
		/// A cell counts as locked while its block group is active.
		/// </summary>
		private static bool Locked(AlbumCellUIController cell) => Player.Field<RectTransform>(cell, "m_BlockGroupRectTransform").gameObject.activeSelf;

		private static void GiveCoins(double coins) => Player.Resolve<User>().AddItem(new CoinsCurrency { Value = coins });

		/// <summary>The album item's gift, given as its gift config gives it.</summary>
		private static void GiveItem(string itemId) => Player.Resolve<User>().AddItem(Item(itemId).giftConfig.GetGiftItem());

		[Fact]
		public void LoadingAlbumLoadsTheAlbumSceneAndRegistersItsModule()
		{
			Player.Start();

			// Right after start the album scene is already loaded and its module is registered,
			// but the module is neither shown nor showing its UI.
			Assert.True(Object.FindObjectOfType<LoadingAlbum>().IsLoaded);
			Assert.True(SceneManager.GetSceneByName(Start.StartScene.AlbumScene).isLoaded);
			var module = Player.Resolve<ModulesController>().GetModule(Start.StartScene.AlbumScene);
			Assert.False(module.IsShowed);
			Assert.False(module.UI.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheScreenShowsTheTabsAndTheTabsPagesOfCellsLockedUnlockedOrEquipped()
		{
			Player.Start();
			var user = Player.Resolve<User>();
			GiveItem("knife_red");
			GiveItem("knife_gold");
			user.EquipItem("knife_gold");

			var screen = OpenAlbum();

			var tabs = screen.GetComponentsInChildren<TabUIController>();
			// The first tab is the active one on opening.
			Assert.Equal(2, tabs.Length);
			Assert.True(Player.Field<RectTransform>(tabs[0], "m_ActiveGroupRectTransform").gameObject.activeSelf);
			Assert.False(Player.Field<RectTransform>(tabs[1], "m_ActiveGroupRectTransform").gameObject.activeSelf);
			var pages = screen.GetComponentsInChildren<GridLayoutCellsScaler>();
			// Tools: the random-unlock groups 0 (three items) and 1 (one), then the sold items (two).
			Assert.Equal(new[] { 3, 1, 2 }, pages.Select(page => page.GetComponentsInChildren<AlbumCellUIController>().Length));
			// The first page lists its cells in the order red, blue, green. Red was given, so it
			// is unlocked; blue was not, so it is locked.
			Assert.Equal(new[] { "knife_red", "knife_blue", "knife_green" },
				pages[0].GetComponentsInChildren<AlbumCellUIController>().Select(cell => Cells(screen).Single(pair => pair.Value == cell).Key.giftConfig.m_id));
			Assert.False(Locked(Cell(screen, "knife_red")));
			Assert.True(Locked(Cell(screen, "knife_blue")));
			Assert.True(Cell(screen, "knife_gold").IsEquipped);
			Assert.False(Cell(screen, "knife_red").IsEquipped);
			// There is one paginator button for each of the three pages.
			Assert.Equal(3, screen.GetComponentsInChildren<PaginatorButtonUIController>().Length);

			// Switching tabs moves the active state to the second tab and rebuilds the pages, two
			// this time. The cells are then three boards, and the single Price text shows this
			// tab's price, 200.
			tabs[1].ActiveGroupButton.onClick.Invoke();

			Assert.True(Player.Field<RectTransform>(tabs[1], "m_ActiveGroupRectTransform").gameObject.activeSelf);
			Assert.False(Player.Field<RectTransform>(tabs[0], "m_ActiveGroupRectTransform").gameObject.activeSelf);
			Assert.Equal(2, screen.GetComponentsInChildren<GridLayoutCellsScaler>().Length);
			Assert.Equal(new[] { "board_blue", "board_gold", "board_green" }, Cells(screen).Keys.Select(item => item.giftConfig.m_id).OrderBy(id => id));
			Assert.Equal("200", screen.GetComponentsInChildren<Text>(true).Single(text => text.name == "Price").text);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ThePaginatorAndADragScrollToAPage()
		{
			Player.Start();
			var screen = OpenAlbum();
			var scroll = screen.GetComponentInChildren<ScrollRect>();
			var buttons = screen.GetComponentsInChildren<PaginatorButtonUIController>();
			// With three pages the normalized positions of the pages are 0, 0.5 and 1.
			Assert.Equal(0f, scroll.horizontalNormalizedPosition);

			buttons[2].GetComponent<Button>().onClick.Invoke();
			EngineHost.RunFor(1f);

			// The button of the third page scrolls to 1 within a second, and the current page's
			// button is made non-interactable.
			Assert.Equal(1f, scroll.horizontalNormalizedPosition);
			Assert.False(buttons[2].GetComponent<Button>().interactable);
			Assert.True(buttons[0].GetComponent<Button>().interactable);

			// A drag let go at 0.3 settles on the nearest page, 0.5, which is 0.2 away, rather
			// than on 0, which is 0.3 away.
			screen.OnPagesScrollRectBeginDrag();
			scroll.horizontalNormalizedPosition = 0.3f;
			screen.OnPagesScrollRectEndDrag();
			EngineHost.RunFor(1f);

			Assert.Equal(0.5f, scroll.horizontalNormalizedPosition);
			Assert.False(buttons[1].GetComponent<Button>().interactable);
			Assert.True(buttons[2].GetComponent<Button>().interactable);
		}

		[Fact]
		public void TheUnlockButtonPaysTheTabsPriceAndUnlocksARandomLockedItemSaved()
		{
			// The player wins the first level, whose lootbox pays the coins, and opens the album from the lobby.
			string folder = Player.NewDataFolder();
			LevelTests.PlayLevel(folder);
			LevelTests.SolveBomb(9f);
			LevelTests.Click("LootboxWindow/CloseButton");
			EngineHost.RunFor(1f);
			// The lobby is reached through the play button, and the album through the lobby's
			// skins button, the way a player gets there.
			LevelTests.Menu.playButton.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
			EngineHost.Frame();
			LevelTests.Click("LobbyScreen/SkinsButton");
			EngineHost.Frame();
			var screen = Object.FindObjectOfType<AlbumUIManager>();
			var unlock = Player.Field<Button>(screen, "unlockButton");
			Assert.True(Player.Field<GameObject>(screen, "unlockCurrencyLayout").activeSelf);

			// While the unlock plays, the button stays non-interactable; 3 s are enough for the
			// unlock to finish.
			unlock.onClick.Invoke();
			Assert.False(unlock.interactable);
			EngineHost.RunFor(3f);

			var user = Player.Resolve<User>();
			// The whole coin balance went on the price, and exactly one of the listed knives was
			// unlocked. knife_black, a sold item, is never picked by the random unlock.
			Assert.Equal(0, user.GetItem<CoinsCurrency>().Value);
			string[] unlocked = new[] { "knife_red", "knife_blue", "knife_gold", "knife_green" }.Where(user.HasItem).ToArray();
			Assert.Single(unlocked);
			Assert.False(user.HasItem("knife_black"));
			Assert.False(Locked(Cell(screen, unlocked[0])));
			Assert.True(Player.Field<ParticleSystem>(Cell(screen, unlocked[0]), "m_OpenItemParticleSystem").isPlaying);
			// Fewer coins than the price: the button offers a rewarded ad.
			Assert.True(Player.Field<GameObject>(screen, "unlockAdLayout").activeSelf);

			// After a restart on the same folder, the unlocked item and the empty balance are both
			// still there.
			Player.Start(folder);
			Assert.True(Player.Resolve<User>().HasItem(unlocked[0]));
			Assert.Equal(0, Player.Resolve<User>().GetItem<CoinsCurrency>().Value);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void WithoutCoinsALockedSoldCellUnlocksThroughARewardedAd()
		{
			Player.Start();
			var screen = OpenAlbum();

			// A tap on a locked cell that is sold, with no coins, grants the item through the
			// rewarded ad before the call returns.
			Cell(screen, "knife_black").CellButton.onClick.Invoke();

			var user = Player.Resolve<User>();
			Assert.True(user.HasItem("knife_black"));
			Assert.False(Locked(Cell(screen, "knife_black")));
			// The user may have no coin item at all, so a missing one is read as 0.
			Assert.Equal(0, user.GetItem<CoinsCurrency>()?.Value ?? 0);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ALockedCellThatIsNotSoldOnlyShowsItsModel()
		{
			Player.Start();
			GiveCoins(500);
			var screen = OpenAlbum();

			// With 500 coins, a tap on a locked cell that is not sold buys nothing and spends
			// nothing; it only selects the cell and sets the preview object.
			Cell(screen, "knife_blue").CellButton.onClick.Invoke();

			Assert.False(Player.Resolve<User>().HasItem("knife_blue"));
			Assert.Equal(500, Player.Resolve<User>().GetItem<CoinsCurrency>().Value);
			Assert.NotNull(Player.Field<GameObject>(screen, "boardPreviewObject"));
			Assert.True(Player.Field<RectTransform>(Cell(screen, "knife_blue"), "m_SelectGroupRectTransform").gameObject.activeSelf);
		}

		[Fact]
		public void AnUnlockedCellEquipsItsItemSavedAndTheAlbumViewShowsItsModel()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			GiveItem("knife_red");
			GiveItem("knife_gold");
			var screen = OpenAlbum();

			Cell(screen, "knife_red").CellButton.onClick.Invoke();
			// Equipping gold after red replaces red, because only one tool is equipped at a time.
			Cell(screen, "knife_gold").CellButton.onClick.Invoke();

			var user = Player.Resolve<User>();
			Assert.Equal("knife_gold", user.GetEquippedItem(typeof(ToolsItem)).Id);
			Assert.Single(user.GetEquippedItems(typeof(ToolsItem)));
			Assert.True(Cell(screen, "knife_gold").IsEquipped);
			Assert.False(Cell(screen, "knife_red").IsEquipped);
			// One frame later the album view shows the model; the name ends in (Clone) because the
			// model is instantiated.
			EngineHost.Frame();
			var knife = Player.Field<Transform>(Object.FindObjectOfType<AlbumView>(), "m_KnifeAnchorTransform");
			Assert.Equal("knife_goldModel(Clone)", knife.Cast<Transform>().Single().gameObject.name);

			// The next start shows the equipped item's model once the modules have loaded.
			Player.Start(folder);
			Assert.Equal("knife_gold", Player.Resolve<User>().GetEquippedItem(typeof(ToolsItem)).Id);
			knife = Player.Field<Transform>(Object.FindObjectOfType<AlbumView>(), "m_KnifeAnchorTransform");
			Assert.Equal("knife_goldModel(Clone)", knife.Cast<Transform>().Single().gameObject.name);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void EquipItemAlbumCommandReplacesTheEquippedItemOfItsTypeFiresTheSignalAndCompletes()
		{
			Player.Start();
			GiveItem("knife_red");
			GiveItem("knife_gold");
			GiveItem("board_green");
			var user = Player.Resolve<User>();
			user.EquipItem("knife_red");
			user.EquipItem("board_green");
			var signals = new List<EquipItemSignal>();
			Player.Resolve<SignalBus>().Subscribe<EquipItemSignal>(signals.Add);
			// The factory builds the command for an item id, and Completed reports the command's
			// result.
			var command = Player.Resolve<EquipItemAlbumCommand.Factory>().Create("knife_gold");
			bool completed = false;
			command.Completed += (_, result) => completed = result;

			command.Execute();

			Assert.True(completed);
			// IItem covers every item type, so this lists all equipped items. The board stays
			// equipped while the knife is replaced, and the single signal carries both the old and
			// the new knife ids.
			Assert.Equal(new[] { "board_green", "knife_gold" }, user.GetEquippedItems(typeof(Model.Item.IItem)).Select(item => item.Id).OrderBy(id => id));
			Assert.Equal("knife_red", signals.Single().oldItemId);
			Assert.Equal("knife_gold", signals.Single().newItemId);
		}

		[Fact]
		public void DraggingMovesTheAlbumCameraAlongItsPathAndTheBackgroundWithIt()
		{
			Player.Start();
			OpenAlbum();
			var camera = Object.FindObjectOfType<AlbumInputController>().transform;
			var background = Object.FindObjectOfType<BackgroundHelper>().GetComponent<RawImage>();
			Assert.Equal(0f, camera.position.x, 2);

			// The button is held for one frame at x 600 before the pointer moves to x 350, so the
			// drag starts from 600.
			Input.mousePosition = new Vector3(600f, 300f);
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			Input.mousePosition = new Vector3(350f, 300f);
			EngineHost.RunFor(2f);
			Input.SetMouseButton(0, false);

			// 250 pixels to the left at 0.002 a pixel take the camera halfway from its start (0) to its end (10).
			Assert.Equal(5f, camera.position.x, 1);
			// The background's uv x follows the camera along the path, at 0.5 when the camera is
			// halfway.
			Assert.Equal(0.5f, background.uvRect.x, 1);
		}

		[Fact]
		public void ThePagesCellsFitTheWidth()
		{
			Player.Start();
			var screen = OpenAlbum();
			var pages = screen.GetComponentsInChildren<GridLayoutCellsScaler>();

			// 500 wide, two cells across with 20 between them.
			Assert.Equal(new Vector2(240f, 240f), pages[0].GridLayout.cellSize);
			Assert.Equal(new Vector2(20f, 20f), pages[0].GridLayout.spacing);
			// A page of one cell keeps the cell size.
			Assert.Equal(new Vector2(240f, 240f), pages[1].GridLayout.cellSize);
		}

		[Fact]
		public void TheUnlockButtonShakesAfterARandomDelay()
		{
			Player.Start();
			var screen = OpenAlbum();
			var animator = Player.Field<Button>(screen, "unlockButton").GetComponent<Animator>();

			// No trigger at 1.9 s but one Shake by 5.1 s, so the first random delay ends in (1.9,
			// 5.1] and fires only once in that time.
			EngineHost.RunFor(1.9f);
			Assert.Empty(animator.Triggers);
			EngineHost.RunFor(3.2f);
			Assert.Equal(new[] { "Shake" }, animator.Triggers);
		}

		[Fact]
		public void TheBackButtonClosesTheAlbum()
		{
			Player.Start();
			var screen = OpenAlbum();

			Player.Field<Button>(screen, "m_BackButton").onClick.Invoke();

			// The back button hides the module and deactivates the screen's object.
			Assert.False(Player.Resolve<ModulesController>().GetModule(Start.StartScene.AlbumScene).IsShowed);
			Assert.False(screen.gameObject.activeInHierarchy);
		}
	}
}
