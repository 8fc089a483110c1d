/*
 * Shows a skin level number with a slider for progress toward the next level, and forwards button
 * taps to OnButtonClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RaldeRa.Workshop
{
	public class UpgradeLevelProgressBar : MonoBehaviour
	{
		public Action OnButtonClick { get; set; }

		[SerializeField]
		private Text levelText;

		[SerializeField]
		private Button button;

		[SerializeField]
		private Slider progressSlider;

		private int level;

		private float progress;

		private void Awake()
		{
			button.onClick.AddListener(() => OnButtonClick?.Invoke());
		}

		/// <summary>
		/// Shows the skin level reached and the progress toward the next one.
		/// </summary>
		public void UpdateState(UpgradeWorkshopConfig.LevelSkinProgress levelSkinProgress)
		{
			// A missing levelSkin shows level 0.
			level = levelSkinProgress.levelSkin?.level ?? 0;
			progress = levelSkinProgress.progress;
			levelText.text = level.ToString();
			// Progress goes to the slider unchanged, so it must fit the slider's min and max.
			progressSlider.value = progress;
		}
	}
}
