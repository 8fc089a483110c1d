/*
 * Tests the gift getters, the fly-items animation and the gifts window. The window takes a list of
 * gift configs and a level, opens the gifts one at a time through its open, open-again and free
 * buttons, and grants each reward when its open clip has played. The helpers find the window as a
 * root object of the start scene and read its private buttons and animator by field name, so
 * renaming one of those fields breaks them. Tests of saved state start a player on a new data
 * folder, then start it again on that folder to read the stored user. Time moves only through
 * EngineHost, so each wait stands for a clip or delay length.
 */
using System.Linq;
using Model.Item.Currency;
using Model.User;
using RaldeRa.Gifts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Gifts
{
	public class GiftTests
	{
		private static GiftsResources Resources => Player.Resolve<GiftsResources>();

		private static GiftConfig Gift(string id) => Resources.GetGiftConfig(id);

		/// <summary>
		/// Reads 0 when the user has no coins item yet, so the checks on a fresh user compare with
		/// zero instead of failing on null.
		/// </summary>
		private static double Coins => Player.Resolve<User>().GetItem<CoinsCurrency>()?.Value ?? 0;

		/// <summary>
		/// Looks up the window by name among the start scene's root objects. First throws if no
		/// root object has that name.
		/// </summary>
		private static GiftsManager Window() => SceneManager.GetSceneByName(global::Start.StartScene.Name).GetRootGameObjects()
			.First(root => root.name == global::Start.StartScene.GiftsWindow).GetComponent<GiftsManager>();

		private static Button WindowButton(GiftsManager window, string field) => Player.Field<Button>(window, field);

		/// <summary>The gift's open clip plays to its end: its events give the reward, then finish the open.</summary>
		private static void PlayOpenAnimation(GiftsManager window) => EngineHost.RunFor(1.6f);

		[Fact]
		public void GiftGettersAddTheConfigsItemToTheUserAndSaveIt()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);

			// coins_100 is applied twice, once by the coins getter and once by the default getter
			// with a source, which is why 200 coins are expected after the restart.
			Player.Resolve<GetCoinsGift>().Apply(Gift("coins_100"));
			Player.Resolve<DefaultGetGift>().Apply(Gift("coins_100"), "shop");
			Player.Resolve<GetToolsGift>().Apply(Gift("tools_hammer"));
			Player.Resolve<GetWeldingGift>().Apply(Gift("welding_torch"), "wheel");

			// Starting again on the same folder proves that each getter saved the user, not just
			// changed it in memory.
			Player.Start(folder);
			var user = Player.Resolve<User>();
			Assert.Equal(200, Coins);
			Assert.Equal("tools_hammer", user.GetItem<ToolsItem>().ToString());
			Assert.IsType<WeldingItem>(user.GetItem("welding_torch"));
		}

		[Fact]
		public void FlyItemsFlyFromTheStartToTheTargetAndCallBackAsTheyLand()
		{
			Player.Start();
			var window = Window();
			window.gameObject.SetActive(true);
			var spawner = Player.Field<FlyItemsSpawner>(window, "m_FlyItemsSpawner");
			var target = spawner.UITargetElement.position;
			// Moving the start 500 units below makes the flight long enough to sample over several
			// frames.
			spawner.StartPosition = new Vector3(0f, -500f);
			int first = 0, last = 0;

			spawner.Play(() => first++, () => last++);
			// One frame lets the spawner create its items. Five are expected, all on the fly-item
			// layer.
			EngineHost.Frame();
			var items = Object.FindObjectsOfType<FlyItemToUI>();
			Assert.Equal(5, items.Length);
			Assert.All(items, item => Assert.Equal(Layers.FLY_ITEM_INDEX, item.gameObject.layer));
			Assert.True(spawner.IsPlaying);

			var item = items[0].transform;
			Vector3 lastPosition = item.position;
			// Steps one frame at a time while this item still exists and keeps its last position
			// before it is destroyed. Its landing point must then be within 60 units of the
			// target.
			while (Object.FindObjectsOfType<FlyItemToUI>().Contains(item.GetComponent<FlyItemToUI>()))
			{
				lastPosition = item.position;
				EngineHost.Frame();
			}
			Assert.True(Vector3.Distance(lastPosition, target) < 60f);
			// After 1.5 more seconds every item has landed. Each callback has run exactly once,
			// the spawner is idle and no item is left.
			EngineHost.RunFor(1.5f);
			Assert.Equal(1, first);
			Assert.Equal(1, last);
			Assert.False(spawner.IsPlaying);
			Assert.Empty(Object.FindObjectsOfType<FlyItemToUI>());

			spawner.Play(() => first++, () => last++);
			EngineHost.Frame();
			// Clear during a flight removes the items without running the last callback, which
			// stays at 1.
			spawner.Clear();
			EngineHost.RunFor(1.5f);
			Assert.Empty(Object.FindObjectsOfType<FlyItemToUI>());
			Assert.Equal(1, last);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void GiftWindowOpensTheGiftsOneAfterAnotherIntoTheUserThenClosesThroughItsCloseButton()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var window = Window();
			int opened = 0, closed = 0;

			// Two gifts for level 1. The opened callback counts each reward as it is granted, and
			// closed counts the window closing.
			window.Show(new[] { Gift("coins_100"), Gift("tools_hammer") }, 1, () => opened++, () => closed++);
			EngineHost.Frame();
			Assert.True(window.gameObject.activeSelf);

			// The open button only sets the animator's open flag. The reward arrives when the clip
			// is played out below.
			WindowButton(window, "m_OpenButton").onClick.Invoke();
			Assert.True(Player.Field<Animator>(window, "m_GiftAnimator").GetBool(Constant.AnimatorProperties.IsOpenGift));
			// While the gift opens, no button offers it again.
			Assert.False(WindowButton(window, "m_OpenAgainButton").gameObject.activeSelf);
			PlayOpenAnimation(window);
			Assert.Equal(100, Coins);
			Assert.Equal(1, opened);

			var openAgain = WindowButton(window, "m_OpenAgainButton");
			Assert.True(openAgain.gameObject.activeSelf);
			Assert.False(WindowButton(window, "m_OpenButton").gameObject.activeSelf);
			EngineHost.RunFor(2f);
			openAgain.onClick.Invoke();
			PlayOpenAnimation(window);
			Assert.NotNull(Player.Resolve<User>().GetItem<ToolsItem>());
			Assert.Equal(2, opened);
			// The last gift opened, no open button is left to pay it again.
			Assert.False(openAgain.gameObject.activeSelf);

			WindowButton(window, "m_CloseButton").onClick.Invoke();
			EngineHost.RunFor(0.6f);
			Assert.False(window.gameObject.activeSelf);
			Assert.Equal(1, closed);
			Assert.Empty(EngineHost.Exceptions);

			// After a restart the coins and the tool are still held, so each reward was saved as
			// it was granted.
			Player.Start(folder);
			Assert.Equal(100, Coins);
			Assert.NotNull(Player.Resolve<User>().GetItem<ToolsItem>());
		}

		[Fact]
		public void GiftWindowFreeButtonOpensWithoutAnAd()
		{
			Player.Start();
			var window = Window();

			window.Show(new[] { Gift("welding_torch") }, 1, null, null);
			EngineHost.Frame();
			WindowButton(window, "m_OpenFreeButton").onClick.Invoke();
			PlayOpenAnimation(window);

			Assert.NotNull(Player.Resolve<User>().GetItem("welding_torch"));
			Assert.False(WindowButton(window, "m_OpenFreeButton").gameObject.activeSelf);
		}

		[Fact]
		public void OpenButtonWithNoRewardedVideoReportsItCantClaimAndGrantsNothing()
		{
			Player.Start();
			var window = Window();
			int cantClaim = 0;
			window.OnCantClaimEvent += () => cantClaim++;
			// With no ad fill, the open button cannot run a rewarded video. The cant-claim event
			// fires once, the open flag stays off and no coins are added.
			IronSource.Agent.HasFill = false;

			window.Show(new[] { Gift("coins_100") }, 1, null, null);
			WindowButton(window, "m_OpenButton").onClick.Invoke();

			Assert.Equal(1, cantClaim);
			Assert.False(Player.Field<Animator>(window, "m_GiftAnimator").GetBool(Constant.AnimatorProperties.IsOpenGift));
			Assert.Equal(0, Coins);
		}

		[Fact]
		public void CloseButtonAppearsAfterItsDelayAndClosingWithGiftsLeftStillReportsClosed()
		{
			Player.Start();
			var window = Window();
			int closed = 0;

			window.Show(new[] { Gift("coins_100") }, 1, null, () => closed++);
			var close = WindowButton(window, "m_CloseButton");
			// The close button is still hidden at 1.9 seconds and shown by 2.1, so its delay falls
			// between the two.
			EngineHost.RunFor(1.9f);
			Assert.False(close.gameObject.activeSelf);
			EngineHost.RunFor(0.2f);
			Assert.True(close.gameObject.activeSelf);

			// Closing while the coins gift is unopened still runs the closed callback once, and
			// grants nothing.
			close.onClick.Invoke();
			EngineHost.RunFor(0.6f);
			Assert.False(window.gameObject.activeSelf);
			Assert.Equal(1, closed);
			Assert.Equal(0, Coins);
		}

		[Fact]
		public void CanShowGiftWindowWhenTheLevelHasAGiftTheUserCanStillGet()
		{
			Player.Start();
			var window = Window();
			// The hammer is held from here on, which drives the four checks below.
			Player.Resolve<GetToolsGift>().Apply(Gift("tools_hammer"));

			// Level 2 with no gifts can show, but level 3 with none cannot, so level 2 has a gift
			// of its own: the post-level gift tested below. A list holding only the held hammer
			// cannot show, while adding the coins gift can.
			Assert.True(window.CanShowGiftWindow(2, new GiftConfig[0]));
			Assert.False(window.CanShowGiftWindow(3, new GiftConfig[0]));
			Assert.False(window.CanShowGiftWindow(3, new[] { Gift("tools_hammer") }));
			Assert.True(window.CanShowGiftWindow(3, new[] { Gift("tools_hammer"), Gift("coins_100") }));

			int closed = 0;
			// When nothing can be given, Show never activates the window and calls the closed
			// callback at once.
			window.Show(new[] { Gift("tools_hammer") }, 3, null, () => closed++);
			Assert.False(window.gameObject.activeSelf);
			Assert.Equal(1, closed);
		}

		[Fact]
		public void PostLevelGiftIsGrantedOnceAndRecordedAsTaken()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var window = Window();
			int closed = 0;

			// An empty list at level 2 still opens the window with that level's post-level gift.
			// Opening it gives 100 coins and records level 2 as taken.
			window.Show(new GiftConfig[0], 2, null, () => closed++);
			EngineHost.Frame();
			Assert.True(window.gameObject.activeSelf);
			WindowButton(window, "m_OpenButton").onClick.Invoke();
			PlayOpenAnimation(window);
			Assert.Equal(100, Coins);
			Assert.Contains(2, Player.Resolve<User>().UserModel.PostLevelRewardsCompletedLevels);

			Player.Start(folder);
			window = Window();
			Assert.False(window.CanShowGiftWindow(2, new GiftConfig[0]));
			// After the restart, level 2 is already taken and level 3 has no gift, so both calls
			// close at once. Closed reaches 2 and the coins stay at 100.
			window.Show(new GiftConfig[0], 2, null, () => closed++);
			window.Show(new GiftConfig[0], 3, null, () => closed++);
			Assert.False(window.gameObject.activeSelf);
			Assert.Equal(2, closed);
			Assert.Equal(100, Coins);
		}

		[Fact]
		public void GiftWindowShowsARoomItemGiftsModelThroughItsPreviewAndDropsItOnClose()
		{
			Player.Start();
			var window = Window();
			var reward = Player.Field<UI3DObject>(window, "m_GiftReward3DObject");

			window.Show(new GiftConfig[] { global::Start.StartScene.DecorGifts[0] }, 1, null, null);
			EngineHost.Frame();
			// The decor gift's model is cloned under the 3D preview object, and the preview's own
			// target object is hidden while the clone shows.
			Assert.NotNull(reward.transform.Find("decor_sofa(Clone)"));
			Assert.False(reward.TargetObject.gameObject.activeSelf);

			// Hide(false) drops the clone, which is gone one frame later.
			window.Hide(false);
			EngineHost.Frame();
			Assert.Null(reward.transform.Find("decor_sofa(Clone)"));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AResultsGiftWindowClosedByItsCloseButtonLetsTheResultGoOn()
		{
			Player.Start();
			// Waits up to five seconds for the results canvas before searching for its screen.
			Assert.True(EngineHost.RunUntil(() => GameObject.Find("ResultsCanvas") != null, 5f));
			var results = Object.FindObjectsOfType<ResultUIScreen>(true).Single();
			// The results are opened with one coins gift in their list, and 2.1 seconds pass so
			// the gift window's close button has appeared.
			results.Setup(7, true, 20, 2, false, true, new[] { Gift("coins_100") });
			results.Open(true);
			EngineHost.RunFor(2.1f);

			WindowButton(Window(), "m_CloseButton").onClick.Invoke();
			EngineHost.RunFor(0.6f);
			Assert.False(Window().gameObject.activeSelf);
			Assert.True(results.gameObject.activeSelf);
			// Once the gift window is closed, the results stay open and show their claim-by-ads
			// button.
			Assert.True(Object.FindObjectsOfType<Transform>(true).Single(t => t.name == "ClaimAdsButton").gameObject.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
