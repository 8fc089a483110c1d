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
		/// The game scene's level-loop UI: the game screen's extra-life window gets its revive and no-thanks
		/// buttons' clicks, and the skip-level button joins the scene. Built after the screens.
		/// </summary>
		private static void BuildFlow()
		{
			ExtraLifeWindow extraLife = Object.FindObjectOfType<GameScreen>().extraLifeWindow;
			extraLife.Set("m_RaldetraAdsConfig", AdsConfig());
			foreach (var button in extraLife.GetComponentsInChildren<Button>(true))
				button.onClick.AddListener(button.name == "ReviveAdButton" ? extraLife.Use : extraLife.Refuse);

			var ui = new GameObject("GameUI");
			ui.AddComponent<RectTransform>();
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
