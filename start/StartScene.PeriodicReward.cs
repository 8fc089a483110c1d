/*
 * Builds the periodic reward at runtime from three parts: a config of two reward entries, a view
 * object holding a hidden reward item, and a separate UI object. The UI object's manager also gets
 * that item's panel, plus an info panel of its own. The reward panel is created once on the item,
 * so the view's item and the UI manager refer to the same panel instance.
 */
using MetaPeriodicReward.Model;
using RaldeRa;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>
		/// The periodic reward: its config, the view with the reward item (hidden until a reward is
		/// out; its panel's button takes it) and the UI manager with the info panel.
		/// </summary>
		private static void PeriodicReward()
		{
			var config = ScriptableObject.CreateInstance<PeriodicRewardConfig>();
			// Each entry gives Min and Max bounds for its delay, lifetime and reward count. Entry
			// 2 also sets IsCycle; entry 1 leaves it at its default.
			config.PeriodicRewardItemDatas = new[]
			{
				new PeriodicRewardConfig.PeriodicRewardItem
				{
					Id = 1,
					DelayTime = new Index2D { Min = 30, Max = 60 },
					LifeTime = new Index2D { Min = 15, Max = 20 },
					RewardCount = new Index2D { Min = 50, Max = 100 }
				},
				new PeriodicRewardConfig.PeriodicRewardItem
				{
					Id = 2,
					DelayTime = new Index2D { Min = 60, Max = 90 },
					LifeTime = new Index2D { Min = 15, Max = 20 },
					RewardCount = new Index2D { Min = 100, Max = 150 },
					IsCycle = true
				}
			};

			var module = new GameObject("PeriodicReward");
			var registrar = module.AddComponent<ModuleRegistrar>();
			var item = new GameObject("RewardItem");
			item.transform.SetParent(module.transform);
			item.SetActive(false);
			// The panel's Button is added to the item object itself, so the whole item is the
			// clickable area.
			var rewardPanel = item.AddComponent<PeriodicRewardPanel>()
				.Set("m_button", item.AddComponent<Button>())
				.Set("m_rewardCount", Child<TextMeshProUGUI>(item, "RewardCount"));
			module.AddComponent<PeriodicRewardView>()
				.Set("m_moduleRegistrar", registrar)
				.Set("m_rewardConfig", config)
				.Set("m_rewardItem", item)
				.Set("m_rewardAnimator", item.AddComponent<Animator>());

			// The info panel lives under its own UI object rather than under the view. It starts
			// inactive and is reached only through the UI manager.
			var ui = new GameObject("PeriodicRewardUI");
			var info = new GameObject("RewardInfoPanel");
			info.transform.SetParent(ui.transform);
			info.SetActive(false);
			var infoPanel = info.AddComponent<PeriodicRewardInfoPanel>()
				.Set("m_rewardCount", Child<TextMeshProUGUI>(info, "RewardCount"))
				.Set("m_closeButton", Child<Button>(info, "CloseButton"));
			ui.AddComponent<PeriodicRewardUiManager>()
				.Set("m_rewardPanel", rewardPanel)
				.Set("m_rewardInfoPanel", infoPanel);
		}

		/// <summary>
		/// This helper parents with the default SetParent behaviour that keeps world position. The
		/// Ui and PrefabChild helpers instead pass false.
		/// </summary>
		private static T Child<T>(GameObject parent, string name) where T : Component
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child.AddComponent<T>();
		}
	}
}
