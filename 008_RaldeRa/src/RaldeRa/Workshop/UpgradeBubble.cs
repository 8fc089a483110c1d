using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace RaldeRa.Workshop
{
	public class UpgradeBubble : MonoBehaviour
	{
		public Action OnButtonClick { get; set; }

		[SerializeField]
		private Image icon;

		[SerializeField]
		private Button button;

		private RectTransform rectTransform;

		private Transform target;

		/// <summary>
		/// Camera used to place the bubble over the target Transform in the scene.
		/// </summary>
		private Camera camera;

		/// <summary>
		/// Holds the UniRx subscriptions so they can be disposed together.
		/// </summary>
		private CompositeDisposable compositeDisposable;
	}
}
