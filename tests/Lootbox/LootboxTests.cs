using System.Linq;
using Model.Item.Currency;
using Model.User;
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

		private static void PickUpKeys(int count)
		{
			foreach (LootboxKeyObject key in WorldKeys.Take(count))
				EngineHost.Call(key, "OnMouseDown");
		}

		[Fact]
		public void LoadingGivesTheUserKeysAndLoadsTheLootboxScene()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);

			Assert.Equal(0, Keys);
			Assert.True(SceneManager.GetSceneByName(Start.StartScene.LootboxScene).isLoaded);
			Assert.All(Object.FindObjectsOfType<Loading>().Where(l => l.Name.StartsWith("Lootbox")), l => Assert.True(l.IsLoaded));

			Player.Start(folder);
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

			EngineHost.Call(key, "OnMouseDown");

			Assert.Equal(1, Keys);
			Assert.False(key.gameObject.activeSelf);
			Assert.Equal("Open", animator.Triggers.Last());
			Assert.Equal(new[] { true, false, false }, Player.Field<System.Collections.Generic.List<LootboxKeyItem>>(bar, "m_keyItems").Select(k => k.IsActive));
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
			var extra = Player.Container.InstantiatePrefabForComponent<LootboxKeyObject>(first.gameObject);
			extra.gameObject.SetActive(true);

			EngineHost.Call(extra, "OnMouseDown");

			Assert.Equal(config.MaxKeys, Keys);
		}

		[Fact]
		public void TheKeyPanelHasASlotForEachOfMaxKeysFilledForEachKeyHeld()
		{
			Player.Start();
			var panel = Object.FindObjectOfType<KeyPanel>();
			var slots = Player.Field<GameObject>(panel, "m_keyPanelRoot").GetComponentsInChildren<LootboxKeyItem>();
			Assert.Equal(Player.Field<LootboxConfig>(Controller, "m_config").MaxKeys, slots.Length);
			Assert.DoesNotContain(slots, s => s.IsActive);

			PickUpKeys(2);
			EngineHost.Frame();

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

			Chest.GetComponent<Button>().onClick.Invoke();

			Assert.True(Chest.IsClosed);
			Assert.False(Player.Field<ParticleSystem>(Chest, "m_openFx").isPlaying);
			Assert.Equal(2, Keys);
		}
	}
}
