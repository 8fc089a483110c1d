/*
 * Tests the lootbox. Keys lying in the world are picked up by tapping them; each tap adds one key
 * to the user, up to the config's maximum, fills a slot in the key panel and shows the keys bar.
 * With the maximum held, a click on the chest spends the keys and opens it. The config then draws
 * the rewards, which are given to the user one at a time. The helpers reach the controller, chest
 * and keys through FindObjectOfType, so each test relies on the lootbox scene being loaded by the
 * start. Some tests overwrite the config's reward list to fix what the chest gives.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Item.Currency;
using Model.User;
using TMPro;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Lootbox
{
	public class LootboxTests
	{
		private static double Keys => Player.Resolve<User>().GetItem<KeysCurrency>().Value;

		private static LootboxKeyObject[] WorldKeys => Object.FindObjectsOfType<LootboxKeyObject>();

		private static LootboxController Controller => Object.FindObjectOfType<LootboxController>();

		private static LootboxChest Chest => Object.FindObjectOfType<LootboxChest>();

		/// <summary>The player taps the key in the world.</summary>
		private static void Tap(LootboxKeyObject key)
		{
			// Taps at the key's screen position, then runs one frame so the pick-up is handled
			// before any check.
			Lean.Touch.LeanTouch.Tap(Player.OnScreen(key.gameObject));
			EngineHost.Frame();
		}

		private static void PickUpKeys(int count)
		{
			// Takes keys in the order FindObjectsOfType returns them. Take stops early if fewer
			// keys exist than asked.
			foreach (LootboxKeyObject key in WorldKeys.Take(count))
				Tap(key);
		}

		[Fact]
		public void LoadingGivesTheUserKeysAndLoadsTheLootboxScene()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);

			// A new user starts with zero keys, and both lootbox loaders report loaded.
			Assert.Equal(0, Keys);
			Assert.True(SceneManager.GetSceneByName(Start.StartScene.LootboxScene).isLoaded);
			var loaders = Object.FindObjectsOfType<Loading>().Where(l => l is LoadingLootbox || l is LoadingLootboxData).ToList();
			Assert.Equal(2, loaders.Count);
			Assert.All(loaders, l => Assert.True(l.IsLoaded));

			Player.Start(folder);
			// After a restart the user still has exactly one keys item, so loading a saved user
			// adds no second one.
			Assert.Single(Player.Resolve<User>().GetItems<KeysCurrency>());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TappingAKeyAddsItSavesAndShowsTheKeysBarForTwoSeconds()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var bar = Object.FindObjectOfType<KeysPanelView>();
			var animator = Player.Field<Animator>(bar, "m_keysBarAnim");
			LootboxKeyObject key = WorldKeys[0];

			Tap(key);

			Assert.Equal(1, Keys);
			Assert.False(key.gameObject.activeSelf);
			Assert.Equal("Open", animator.Triggers.Last());
			// One key fills the first of the bar's three slots.
			Assert.Equal(new[] { true, false, false }, Player.Field<System.Collections.Generic.List<LootboxKeyItem>>(bar, "m_keyItems").Select(k => k.IsActive));
			// The bar stays on its Open trigger at 1.9 seconds and has switched to Hide by 2.1.
			EngineHost.RunFor(1.9f);
			Assert.Equal("Open", animator.Triggers.Last());
			EngineHost.RunFor(0.2f);
			Assert.Equal("Hide", animator.Triggers.Last());

			Player.Start(folder);
			Assert.Equal(1, Keys);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void KeysStopCountingAtMaxKeys()
		{
			Player.Start();
			var config = Player.Field<LootboxConfig>(Controller, "m_config");
			LootboxKeyObject first = WorldKeys[0];
			PickUpKeys(config.MaxKeys);
			// Every world key has been taken, so a copy of one is instantiated through the
			// container to tap one more while at the maximum.
			var extra = Player.Container.InstantiatePrefabForComponent<LootboxKeyObject>(first.gameObject);
			extra.gameObject.SetActive(true);

			Tap(extra);

			// The extra tap leaves the count at MaxKeys.
			Assert.Equal(config.MaxKeys, Keys);
		}

		[Fact]
		public void TheKeyPanelHasASlotForEachOfMaxKeysFilledForEachKeyHeld()
		{
			Player.Start();
			var panel = Object.FindObjectOfType<KeyPanel>();
			var slots = Player.Field<GameObject>(panel, "m_keyPanelRoot").GetComponentsInChildren<LootboxKeyItem>();
			Assert.Equal(Player.Field<LootboxConfig>(Controller, "m_config").MaxKeys, slots.Length);
			// On a new user every slot starts empty.
			Assert.DoesNotContain(slots, s => s.IsActive);

			PickUpKeys(2);
			EngineHost.Frame();

			// Two keys fill the first two of three slots. Only the second of those plays its
			// increase effect and shows its active dummy, and the third shows neither.
			Assert.Equal(new[] { true, true, false }, slots.Select(s => s.IsActive));
			Assert.True(Player.Field<GameObject>(slots[1], "m_activeDummy").activeSelf);
			Assert.False(Player.Field<GameObject>(slots[2], "m_activeDummy").activeSelf);
			Assert.True(Player.Field<ParticleSystem>(slots[1], "m_increaseFX").isPlaying);
			Assert.False(Player.Field<ParticleSystem>(slots[2], "m_increaseFX").isPlaying);
		}

		[Fact]
		public void WithoutMaxKeysAClickLeavesTheChestClosedAndTheKeys()
		{
			Player.Start();
			PickUpKeys(2);

			// Two keys are below the maximum, so the click leaves the chest, its effect and the
			// keys as they were.
			Chest.GetComponent<Button>().onClick.Invoke();

			Assert.True(Chest.IsClosed);
			Assert.False(Player.Field<ParticleSystem>(Chest, "m_openFx").isPlaying);
			Assert.Equal(2, Keys);
		}

		[Fact]
		public void WithMaxKeysAClickOpensTheChestAndItsRewardsGoToTheUserOneAtATime()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var config = Player.Field<LootboxConfig>(Controller, "m_config");
			var rewards = Player.Field<LootboxRewardController>(Controller, "m_rewardController");
			var user = Player.Resolve<User>();
			LootboxChest opened = null;
			// Records the chest that the open event passes.
			Chest.OnOpenEvent += chest => opened = chest;
			PickUpKeys(config.MaxKeys);

			Chest.GetComponent<Button>().onClick.Invoke();

			Assert.Same(Chest, opened);
			Assert.False(Chest.IsClosed);
			Assert.True(Player.Field<ParticleSystem>(Chest, "m_openFx").isPlaying);
			// Opening spends every key.
			Assert.Equal(0, Keys);
			var given = new List<GiftConfig>();
			// Each pass checks that the current gift is new and shown under the chest's gift root.
			// It also checks that the coins held equal only the earlier coins gifts, so a reward
			// is given only as the chest moves past it; 2.05 seconds moves to the next one.
			int count = rewards.RewardsCount;
			Assert.InRange(count, 2, 3);
			for (int i = 0; i < count; i++)
			{
				GiftConfig gift = rewards.GetCurrentGift();
				Assert.DoesNotContain(gift, given);
				Assert.Contains(Chest.GiftRoot.GetComponentsInChildren<GiftItemBase>(), view => view.GiftConfig == gift);
				Assert.Equal(given.OfType<CoinsGiftConfig>().Sum(c => c.m_value), user.GetItem<CoinsCurrency>()?.Value ?? 0);
				given.Add(gift);
				EngineHost.RunFor(2.05f);
			}

			// The first reward is always the config's default.
			Assert.Equal(config.DefaultReward, given[0].m_id);
			Assert.Equal(given.OfType<CoinsGiftConfig>().Sum(c => c.m_value), user.GetItem<CoinsCurrency>().Value);
			Assert.Equal(given.OfType<KeyGiftConfig>().Sum(k => k.m_value), Keys);
			// The character is held exactly when a character gift was drawn.
			Assert.Equal(given.OfType<CharacterGiftConfig>().Any(), user.HasItem("character_engineer"));
			// The chest is closed again once its last reward has been given.
			Assert.True(Chest.IsClosed);
			Player.Start(folder);
			Assert.Equal(given.OfType<CoinsGiftConfig>().Sum(c => c.m_value), Player.Resolve<User>().GetItem<CoinsCurrency>().Value);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ACharacterWonInTheLootboxWalksInTheWorkshop()
		{
			// The player picks up the world's keys and opens the chest, again at each start, until it brings the character.
			string folder = Player.NewDataFolder();
			int starts = 0;
			do
			{
				// Allows up to 15 starts on one folder. Each start lays the world's keys out
				// again, and the 7 seconds let all of the chest's rewards be given.
				Assert.True(starts++ < 15, "no lootbox gave the character");
				Player.Start(folder);
				PickUpKeys(WorldKeys.Length);
				Chest.GetComponent<Button>().onClick.Invoke();
				EngineHost.RunFor(7f);
			}
			while (!Player.Resolve<User>().HasItem("character_engineer"));

			// From the menu, the gift shop shows the won character's view as active.
			Assert.True(Flow.LevelTests.Menu.mainScreen.activeSelf);
			Flow.LevelTests.Click("MenuScreen/Main/GiftShopButton");
			EngineHost.Frame();
			Assert.True(Object.FindObjectsOfType<CharacterView>(true).Single(view => view.name == "character_engineer").gameObject.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void RewardsAreTheDefaultThenUpToTwoOthersWithoutRepeats()
		{
			Player.Start();
			var config = Player.Field<LootboxConfig>(Controller, "m_config");

			for (int i = 0; i < 20; i++)
			{
				var drawn = config.GenerateRewards();
				// Over 20 draws, each list starts with the default, holds 2 or 3 rewards and
				// repeats none.
				Assert.Equal(config.DefaultReward, drawn[0]);
				Assert.InRange(drawn.Count, 2, 3);
				Assert.Equal(drawn.Count, drawn.Distinct().Count());
			}

			// With a single pool holding only the default, the draw gives the default just once,
			// so the first slot is never drawn twice.
			config.Rewards = new List<LootboxReward> { new LootboxReward { rewards = new List<string> { config.DefaultReward } } };
			Assert.Equal(new[] { config.DefaultReward }, config.GenerateRewards());
		}

		[Fact]
		public void TheRewardViewsShowTheirGiftAndApplyIt()
		{
			Player.Start();
			var config = Player.Field<LootboxConfig>(Controller, "m_config");
			// Limiting the pool to the character makes the chest give the default coins first,
			// then the character.
			config.Rewards = new List<LootboxReward> { new LootboxReward { rewards = new List<string> { "character_engineer" } } };
			PickUpKeys(config.MaxKeys);

			Chest.GetComponent<Button>().onClick.Invoke();

			var coins = Chest.GiftRoot.GetComponentInChildren<CoinsGiftItem>();
			Assert.Equal(config.DefaultReward, coins.GiftConfig.m_id);
			// The coins view shows its gift's value as its text.
			Assert.Equal(((CoinsGiftConfig)coins.GiftConfig).m_value.ToString(), coins.GetComponentInChildren<TMP_Text>().text);
			var character = Object.FindObjectOfType<CharacterGiftItem>();
			Assert.Same(Player.Resolve<GiftsResources>().GetItemIconSprite("character_engineer"), character.GetComponentInChildren<Image>().sprite);
			// The character view shines at 1.35 seconds and has not yet exploded. Its explode
			// effect plays by 1.85.
			EngineHost.RunFor(1.35f);
			Assert.True(Player.Field<ParticleSystem>(character, "m_shineEffect").isPlaying);
			Assert.False(Player.Field<ParticleSystem>(character, "m_explodeEffect").isPlaying);
			EngineHost.RunFor(0.5f);
			Assert.True(Player.Field<ParticleSystem>(character, "m_explodeEffect").isPlaying);

			// By 2.1 seconds the coins have been given but the character has not; the character is
			// held two seconds later.
			EngineHost.RunFor(0.25f);
			var user = Player.Resolve<User>();
			Assert.Equal(((CoinsGiftConfig)coins.GiftConfig).m_value, user.GetItem<CoinsCurrency>().Value);
			Assert.False(user.HasItem("character_engineer"));
			EngineHost.RunFor(2f);
			Assert.True(user.HasItem("character_engineer"));
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
