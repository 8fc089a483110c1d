using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>The revive offer's settings as the game screen hands them to the extra-life window.</summary>
		public static class ReviveOffer
		{
			public const float Duration = 10f;
			public const float TimeToAdd = 30f;
			public const float NoThanksDelay = 2f;
			public const string Placement = "extra_life";
		}

		public const float SkipDelay = 0.5f;

		/// <summary>
		/// The game scene's level-loop UI: the extra-life window (hidden until a level's time runs out), its
		/// revive and no-thanks buttons, and the skip-level button.
		/// </summary>
		private static void BuildFlow()
		{
			var ui = new GameObject("GameUI");
			ui.AddComponent<RectTransform>();

			var window = new GameObject("ExtraLifeWindow");
			window.transform.SetParent(ui.transform, false);
			window.AddComponent<RectTransform>();
			var timeText = FlowChild(window, "TimeText").AddComponent<TextMeshProUGUI>();
			var timerImage = FlowChild(window, "TimerImage").AddComponent<Image>();
			var revive = FlowChild(window, "ReviveAdButton").AddComponent<Button>();
			var noThanks = FlowChild(window, "ReviveNoThanksButton").AddComponent<Button>();
			var extraLife = window.AddComponent<ExtraLifeWindow>()
				.Set("timeText", timeText)
				.Set("timerImage", timerImage)
				.Set("m_ReviveAdButton", revive)
				.Set("m_ReviveAdButtonAnimator", revive.gameObject.AddComponent<Animator>())
				.Set("m_ReviveNoThanksButton", noThanks)
				.Set("m_RaldetraAdsConfig", AdsConfig());
			revive.onClick.AddListener(extraLife.Use);
			noThanks.onClick.AddListener(extraLife.Refuse);
			window.SetActive(false);

			var skip = FlowChild(ui, "SkipLevelButton").AddComponent<Button>();
			var skipLevel = skip.gameObject.AddComponent<SkipLevelUI>().Set("m_delay_skip", SkipDelay);
			skip.onClick.AddListener(skipLevel.SkipLevel);
		}

		private static GameObject FlowChild(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}
	}
}
