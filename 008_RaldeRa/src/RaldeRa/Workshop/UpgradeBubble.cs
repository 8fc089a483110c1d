/*
 * Keeps a clickable UI bubble pinned on screen over a world Transform and reports each tap.
 * SetParent sets that Transform, LateUpdate projects it through the main camera every frame, and
 * UpdateVisual and Deactivate replace or drop one shared CompositeDisposable.
 */
using System;
using Model;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace RaldeRa.Workshop
{
	public class UpgradeBubble : MonoBehaviour
	{
		public Action OnButtonClick { get; set; }

		/// <summary>
		/// A tap on the bubble.
		/// </summary>
		public IObservable<Unit> OnFreeClicked => onFreeClicked;

		[SerializeField]
		private Image icon;

		[SerializeField]
		private Button button;

		private readonly Subject<Unit> onFreeClicked = new Subject<Unit>();

		private RectTransform rectTransform;

		private Transform target;

		private Camera camera;

		private CompositeDisposable compositeDisposable;

		private void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
			// Each tap calls OnButtonClick first and then pushes to OnFreeClicked, so both
			// plain-callback and Rx listeners hear it.
			button.onClick.AddListener(() =>
			{
				OnButtonClick?.Invoke();
				onFreeClicked.OnNext(Unit.Default);
			});
		}

		public void SetParent(Transform target)
		{
			this.target = target;
		}

		/// <summary>
		/// Shows the bubble over its entity.
		/// </summary>
		public void UpdateVisual(UpgradeWorkshopConfig config, UpgradeWorkshopEntity entity, ExperienceComponent experience)
		{
			// Disposing the previous set first keeps repeated calls from leaving old subscriptions
			// alive.
			compositeDisposable?.Dispose();
			compositeDisposable = new CompositeDisposable();
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Drops what the last visual subscribed.
		/// </summary>
		public void Deactivate()
		{
			compositeDisposable?.Dispose();
			compositeDisposable = null;
		}

		private void LateUpdate()
		{
			if (target == null)
				return;
			// Camera.main is looked up once and cached; while there is none, the lookup is retried
			// every frame.
			camera ??= Camera.main;
			if (camera != null && rectTransform != null)
				rectTransform.position = camera.WorldToScreenPoint(target.position);
		}
	}
}
