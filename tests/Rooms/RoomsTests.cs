/*
 * Exercises the rooms module in the running game. It covers creating and saving room levels,
 * switching rooms and restoring the shown room, hiding through the modules controller, decor
 * gifts, upgrades paid with coins or a rewarded video, and the room camera. Helpers look up the
 * view and the user on every use, so they follow the objects of the latest start. StartRooms waits
 * until a room is active before a test touches it. Tests that restart on the same data folder
 * check what survived the restart.
 */
using System;
using System.Linq;
using CALRIRO.Commands;
using Model.Item.Currency;
using Model.User;
using Modules.Rooms.Scripts.Cameras;
using Modules.Rooms.Scripts.UI;
using Modules.Rooms.Scripts.View;
using Storage;
using TMPro;
using UI.Framework;
using UI.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Rooms
{
	public class RoomsTests
	{
		private static RoomsView View => Object.FindObjectOfType<RoomsView>();

		private static User User => Player.Resolve<User>();

		/// <summary>Starts the game and runs until the saved room is shown.</summary>
		private static RoomsView StartRooms(string folder = null)
		{
			Player.Start(folder);
			// Five seconds bounds the loading of the saved room.
			Assert.True(EngineHost.RunUntil(() => View.ActiveRoom != null, 5f), "no room was shown");
			return View;
		}

		private static void ShowRoom(int index)
		{
			// ShowRoom is a coroutine, so it must be started on the view and then advanced by the
			// engine.
			View.StartCoroutine(View.ShowRoom(index));
			Assert.True(EngineHost.RunUntil(() => View.ActiveRoom.RoomIndex == index, 5f));
			EngineHost.RunFrames(2);
		}

		/// <summary>
		/// Searches inactive children too, since the before-upgrade and after-upgrade parts are
		/// hidden in turn. First throws if no part has the name.
		/// </summary>
		private static GameObject Part(Room room, string name) => room.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;

		private static Button UpgradeButton => Object.FindObjectOfType<UpgradeButton>().GetComponent<Button>();

		private static void GiveCoins(int coins) => User.AddItem(new CoinsCurrency { Value = coins });

		/// <summary>
		/// A user without a coins item counts as 0.
		/// </summary>
		private static double Coins => User.GetItem<CoinsCurrency>()?.Value ?? 0;

		[Fact]
		public void TheRoomsAreCreatedAndSavedOnTheFirstStartAndReadOnTheNext()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			Assert.True(Player.Resolve<IStorage>().HasKey("Rooms"));
			global::Rooms rooms = Player.Resolve<global::Rooms>();
			// On a fresh save, room 1 starts at level 0.
			Assert.Equal(0, rooms.RoomsData.GetLevel(1));

			// Changing the level in memory does not save it; the save command writes it before the
			// restart reads it back.
			rooms.RoomsData.Levels[1] = 2;
			Player.Resolve<SaveRoomsCommand.Factory>().Create().Execute();

			Player.Start(folder);
			Assert.Equal(2, Player.Resolve<global::Rooms>().RoomsData.GetLevel(1));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheSavedRoomIsShownAndASwitchedRoomIsSavedAndShownAtTheNextStart()
		{
			string folder = Player.NewDataFolder();
			RoomsView view = StartRooms(folder);
			Room first = view.ActiveRoom;
			Assert.Equal(0, first.RoomIndex);
			Assert.Same(first, RoomsView.s_ActiveRoom);
			// ActiveRoomIndex is one more than RoomIndex: room 0 shows as 1 and room 1 as 2.
			Assert.Equal(1, view.ActiveRoomIndex.Value);
			Assert.Same(Player.Field<GameObject>(view, "m_root").transform, first.transform.parent);

			ShowRoom(1);
			Assert.False(first.gameObject.activeSelf);
			Assert.Equal(2, view.ActiveRoomIndex.Value);
			// User.CurrentRoom holds the zero-based index of the room last shown.
			Assert.Equal(1, User.CurrentRoom);

			// A room already loaded is shown again, not loaded twice.
			ShowRoom(0);
			Assert.Same(first, view.ActiveRoom);
			Assert.Equal(2, view.GetComponentsInChildren<Room>(true).Length);
			// Switching back to room 1 before the restart makes it the room expected at the next
			// start.
			ShowRoom(1);

			view = StartRooms(folder);
			Assert.Equal(1, view.ActiveRoom.RoomIndex);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheRoomsModuleHidingAndShowingHidesAndShowsTheRooms()
		{
			RoomsView view = StartRooms();
			var root = Player.Field<GameObject>(view, "m_root");

			var modules = Player.Resolve<ModulesController>();
			modules.ShowModule(global::Start.StartScene.RoomsScene);
			// Back after showing the rooms module hides it, and hiding that module deactivates the
			// view's root.
			modules.Back();
			Assert.False(root.activeSelf);

			modules.ShowModule(global::Start.StartScene.RoomsScene);
			Assert.True(root.activeSelf);

			// Another module's hiding leaves the rooms as they are.
			modules.ShowModule(global::Start.StartScene.AlbumScene);
			modules.Back();
			Assert.True(root.activeSelf);
		}

		[Fact]
		public void AGivenDecorIsPlacedOnItsPointAndCompletingALockedRoomGivesItsReputation()
		{
			string folder = Player.NewDataFolder();
			StartRooms(folder);
			// Applying the gift adds decor_lamp to the user; after the restart, room 1 has it
			// placed.
			var gift = global::Start.StartScene.DecorGifts[1];
			Object.FindObjectOfType<DefaultGetGift>().Apply(gift);
			Assert.True(User.HasItem("decor_lamp"));

			StartRooms(folder);
			ShowRoom(1);
			Room room = View.ActiveRoom;
			RoomItemPoint point = room.GetComponentInChildren<RoomItemPoint>();
			Assert.Equal(RoomItemPoint.State.Placed, point.currentState);
			Assert.Contains(point.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("decor_lamp"));
			// Placing the decor completes the locked room 1, which gives 10 reputation and unlocks
			// it.
			Assert.Equal(10, User.DriftingData.Reputation);
			Assert.False(room.IsLock);

			// The room without its decor stays empty and gives nothing.
			ShowRoom(0);
			Assert.Equal(RoomItemPoint.State.Empty, View.ActiveRoom.GetComponentInChildren<RoomItemPoint>().currentState);
			Assert.Equal(10, User.DriftingData.Reputation);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheUpgradeButtonShowsThePriceAndAnUpgradeTakesItRaisesTheLevelShowsTheChangesAndIsSaved()
		{
			string folder = Player.NewDataFolder();
			RoomsView view = StartRooms(folder);
			GiveCoins(150);
			// The button shows 100, the price of the first upgrade.
			Assert.Equal("100", Object.FindObjectOfType<UpgradeButton>().GetComponentInChildren<TextMeshProUGUI>().text);

			// A double tap upgrades and pays once.
			UpgradeButton.onClick.Invoke();
			// Only one frame passes between the taps, so the second tap lands during the first
			// upgrade and must not pay again.
			EngineHost.Frame();
			UpgradeButton.onClick.Invoke();
			Assert.True(EngineHost.RunUntil(() => view.ActiveRoom.Level == 1, 3f));
			// An extra second lets the upgrade finish switching its parts before they are checked.
			EngineHost.RunFor(1f);

			Assert.Equal(1, view.ActiveRoom.Level);
			// 150 minus one price of 100 leaves 50.
			Assert.Equal(50, Coins);
			Assert.True(Part(view.ActiveRoom, "AfterUpgrade").activeSelf);
			Assert.False(Part(view.ActiveRoom, "BeforeUpgrade").activeSelf);
			// The upgrade fires UnlockRoom1 on the animator of the upgrade object.
			Assert.Contains("UnlockRoom1", Object.FindObjectOfType<Modules.Drifting.Meta.Controller.RoomUpgradeObject>().GetComponent<Animator>().Triggers);
			Assert.Equal(1, UserConfigData.CurrentUpgradesCounter.Value);

			view = StartRooms(folder);
			Assert.Equal(1, view.ActiveRoom.Level);
			Assert.Equal(50, Coins);
			Assert.True(Part(view.ActiveRoom, "AfterUpgrade").activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void WithoutEnoughCoinsTheStoreIsOfferedAndNothingIsTaken()
		{
			RoomsView view = StartRooms();
			GiveCoins(50);

			// 50 is below the price of 100, so the tap opens the shop window and takes nothing.
			UpgradeButton.onClick.Invoke();
			EngineHost.RunFor(3f);

			Assert.True(Object.FindObjectOfType<UIManager>().IsWindowOpened(WindowIds.ShopWindow));
			Assert.Equal(50, Coins);
			Assert.Equal(0, view.ActiveRoom.Level);
			Assert.False(Part(view.ActiveRoom, "AfterUpgrade").activeSelf);
		}

		[Fact]
		public void AnUpgradeCallsBackOnceItIsDone()
		{
			RoomsView view = StartRooms();
			GiveCoins(100);
			bool called = false;

			// Called directly, Upgrade still spends the 100 coins and invokes the callback once it
			// is done.
			view.ActiveRoom.Upgrade(() => called = true);
			Assert.True(EngineHost.RunUntil(() => called, 3f));
			Assert.Equal(1, view.ActiveRoom.Level);
			Assert.Equal(0, Coins);
		}

		[Fact]
		public void ARewardUpgradeIsGivenByARewardedVideoAndNotWithoutOne()
		{
			try
			{
				StartRooms();
				// The test expects room 1's upgrade to go through a rewarded video. Clearing the
				// cooldown lets an ad be offered at once.
				ShowRoom(1);
				Player.ClearAdsCooldown();
				// With no ad fill, the tap gives no upgrade.
				IronSource.Agent.HasFill = false;

				UpgradeButton.onClick.Invoke();
				EngineHost.RunFor(3f);
				Assert.Equal(0, View.ActiveRoom.Level);

				IronSource.Agent.HasFill = true;
				UpgradeButton.onClick.Invoke();
				Assert.True(EngineHost.RunUntil(() => View.ActiveRoom.Level == 1, 3f));
				Assert.True(Part(View.ActiveRoom, "AfterUpgrade").activeSelf);
				// No coins were given, so none were spent.
				Assert.Equal(0, Coins);
			}
			finally
			{
				// The next test's start finds no ad of this one's clock.
				Player.ClearAdsCooldown();
			}
		}

		[Fact]
		public void TheButtonUpgradesARoomOnlyTwice()
		{
			RoomsView view = StartRooms();
			GiveCoins(300);
			// With 300 coins, three taps give two upgrades spending 200 in all, and the third tap
			// changes nothing.
			for (int i = 0; i < 3; i++)
			{
				UpgradeButton.onClick.Invoke();
				EngineHost.RunFor(1.5f);
			}
			Assert.Equal(2, view.ActiveRoom.Level);
			Assert.Equal(100, Coins);
		}

		[Fact]
		public void TheCameraZoomsToAPointAndBackAndABounceKeepsItsStartingView()
		{
			StartRooms();
			CameraRoom cameraRoom = View.RoomCamera;
			Camera camera = cameraRoom.m_camera;

			cameraRoom.PlayBounce();
			EngineHost.RunFor(0.5f);
			// Half a second after a bounce, the camera is back at 60 degrees and facing forward.
			Assert.Equal(60f, camera.fieldOfView);
			Assert.True(camera.transform.forward == Vector3.forward);

			// A point one unit right and one unit ahead lies about 45 degrees to the side.
			// Mid-look, forward x passes 0.6 and the field of view narrows to about 50.
			cameraRoom.PlayLookAt(camera.transform.position + new Vector3(1f, 0f, 1f));
			EngineHost.RunFor(0.6f);
			Assert.InRange(camera.fieldOfView, 50f, 51f);
			Assert.True(camera.transform.forward.x > 0.6f);

			// A further second ends the look, and the camera returns to its starting view.
			EngineHost.RunFor(1f);
			Assert.Equal(60f, camera.fieldOfView);
			Assert.True(camera.transform.forward == Vector3.forward);
			Assert.Equal(1f, View.SliceCycleValue);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
