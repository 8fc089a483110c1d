using System.Collections.Generic;
using System.Linq;
using Model.Item.Workshop;
using TMPro;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The lootbox: its installer and its two loaders (the data loader first, which gives the user their keys,
	/// then the loader of the lootbox scene) in the start scene; the lootbox scene with its keys bar, key panel,
	/// chests, world keys and reward controller; the lootbox config and the key gift config.
	/// </summary>
	public static partial class StartScene
	{
		public const string LootboxScene = "Lootbox";
		public const string LootboxDataLoader = "LootboxData";

		private static LootboxConfig s_lootboxConfig;

		private static Loading LootboxData(GameObject loaders)
		{
			return loaders.AddComponent<LoadingLootboxData>().Set("m_name", LootboxDataLoader);
		}

		/// <summary>
		/// The lootbox scene's loader, with the lootbox installer joining the scene context.
		/// </summary>
		private static Loading Lootbox(SceneContext context, GameObject loaders)
		{
			var installer = new GameObject("LootboxInstaller").AddComponent<LootboxInstaller>();
			context.Installers = context.Installers.Append(installer);
			return loaders.AddComponent<LoadingLootbox>()
				.Set("m_name", LootboxScene)
				.Set("m_scenes", new List<SceneLoadingSettings> { new SceneLoadingSettings { m_name = LootboxScene, m_mode = LoadSceneMode.Additive } });
		}

		private static void RegisterLootbox()
		{
			s_lootboxConfig = ScriptableObject.CreateInstance<LootboxConfig>();
			s_lootboxConfig.MaxKeys = 3;
			s_lootboxConfig.MaxChests = 1;
			s_lootboxConfig.MaxAdViews = 2;
			s_lootboxConfig.Enabled = true;
			s_lootboxConfig.ShowPreview = false;
			s_lootboxConfig.DefaultReward = "$coins_250";
			s_lootboxConfig.Rewards = new List<LootboxReward>
			{
				new LootboxReward { rewards = new List<string> { "$coins_500", "$coins_1000" } },
				new LootboxReward { rewards = new List<string> { "$keys_1" } },
				new LootboxReward { rewards = new List<string> { "character_engineer" } }
			};
			EngineHost.RegisterScene(LootboxScene, BuildLootbox);
		}

		private static void BuildLootbox()
		{
			ModuleSceneContext();

			var root = new GameObject("Lootbox");

			var keysBar = Child(root, "KeysBar");
			keysBar.AddComponent<KeysPanelView>()
				.Set("m_keysBarAnim", keysBar.AddComponent<Animator>())
				.Set("m_keyItems", Enumerable.Range(0, s_lootboxConfig.MaxKeys).Select(i => KeyItem(Child(keysBar, "Key" + i), false)).ToList());

			var keyPanel = Child(root, "KeyPanel");
			var keyPrefab = EngineHost.CreatePrefab("Key");
			KeyItem(keyPrefab, true);
			var panel = keyPanel.AddComponent<KeyPanel>()
				.Set("m_keyPanelRoot", Child(keyPanel, "Keys"))
				.Set("m_key", keyPrefab);

			var chest = Child(root, "Chest");
			var giftRoot = Child(chest, "GiftRoot").AddComponent<RectTransform>();
			var lootboxChest = chest.AddComponent<LootboxChest>()
				.Set("m_previewAmin", chest.AddComponent<Animator>())
				.Set("m_giftRoot", giftRoot)
				.Set("m_chestDummy", Child(chest, "ChestDummy"))
				.Set("m_openFx", chest.AddComponent<ParticleSystem>());
			chest.AddComponent<Button>().onClick.AddListener(lootboxChest.OnClick);

			for (var i = 0; i < s_lootboxConfig.MaxKeys; i++)
				Child(root, "WorldKey" + i, new Vector3(i * 2f - 2f, 10f, 10f)).AddComponent<BoxCollider>().gameObject.AddComponent<LootboxKeyObject>().Set("m_config", s_lootboxConfig);

			root.AddComponent<LootboxController>()
				.Set("m_config", s_lootboxConfig)
				.Set("m_keyPanel", panel)
				.Set("m_chests", new List<LootboxChest> { lootboxChest })
				.Set("m_rewardController", LootboxRewards(root));
		}

		/// <summary>
		/// A key slot: its filled and empty looks and the effect of a key coming.
		/// </summary>
		private static LootboxKeyItem KeyItem(GameObject slot, bool prefab)
		{
			GameObject Part(string name) => prefab ? PrefabChild<Transform>(slot, name).gameObject : Child(slot, name);
			return slot.AddComponent<LootboxKeyItem>()
				.Set("m_activeDummy", Part("Active"))
				.Set("m_inactiveDummy", Part("Inactive"))
				.Set("m_increaseFX", slot.AddComponent<ParticleSystem>());
		}

		/// <summary>
		/// The lootbox's reward controller with its gift templates (under an inactive parent, as scene
		/// templates are kept) and the gift getters they grant through; its gift configs join the gifts'
		/// resources.
		/// </summary>
		private static LootboxRewardController LootboxRewards(GameObject root)
		{
			var rewards = Child(root, "Rewards");
			var templates = Child(rewards, "Templates");
			templates.SetActive(false);

			var coins = Child(templates, "CoinsGift");
			coins.AddComponent<CoinsGiftItem>()
				.Set("m_text", Child<TextMeshProUGUI>(coins, "Amount"))
				.Set("m_getGift", rewards.AddComponent<GetCoinsGift>());

			var character = Child(templates, "CharacterGift");
			character.AddComponent<CharacterGiftItem>()
				.Set("m_image", Child<Image>(character, "Image"))
				.Set("m_shineEffect", Child<ParticleSystem>(character, "Shine"))
				.Set("m_explodeEffect", Child<ParticleSystem>(character, "Explode"))
				.Set("m_getGift", rewards.AddComponent<GetCharacterGift>());

			return rewards.AddComponent<LootboxRewardController>()
				.Set("m_coinsTemplate", coins.GetComponent<GiftItemBase>())
				.Set("m_characterTemplate", character.GetComponent<GiftItemBase>());
		}

		/// <summary>
		/// The lootbox's gifts as the gifts' resources hold them: coins and keys (currency ids) and a character.
		/// </summary>
		private static GiftsResourcesGroup LootboxGifts()
		{
			GiftResourcesData Data(GiftConfig config, string id)
			{
				config.m_id = id;
				return new GiftResourcesData { giftConfig = config, giftIconSprite = new Sprite { name = id + "_icon" }, giftSmallIconSprite = new Sprite { name = id + "_small_icon" } };
			}
			CoinsGiftConfig Coins(double value)
			{
				var config = ScriptableObject.CreateInstance<CoinsGiftConfig>();
				config.m_value = value;
				return config;
			}
			var keys = ScriptableObject.CreateInstance<KeyGiftConfig>();
			keys.m_value = 1;
			var character = ScriptableObject.CreateInstance<CharacterGiftConfig>();
			character.characterItem = new CharacterItem { Id = "character_engineer", m_incomeValue = 10, m_incomePeriod = 60, characterRare = CharacterItem.ECharacterRare.rare };
			return new GiftsResourcesGroup
			{
				giftResourcesDatas = new[]
				{
					Data(Coins(250), "$coins_250"), Data(Coins(500), "$coins_500"), Data(Coins(1000), "$coins_1000"),
					Data(keys, "$keys_1"), Data(character, "character_engineer")
				}
			};
		}
	}
}
