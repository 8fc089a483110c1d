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

		/// <summary>
		/// Level number shown in levelText.
		/// </summary>
		private int level;

		/// <summary>
		/// Value fed to progressSlider for progress within the level.
		/// </summary>
		private float progress;
	}
}
