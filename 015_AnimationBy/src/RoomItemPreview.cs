/*
 * Shows a room-item gift as a spinning, bobbing 3D preview under a UI3DObject, loading the asset
 * through Addressables. Show is async void: it captures the hide counter and awaits instantiation.
 * If Hide ran in the meantime, it drops the result. Otherwise it resets the transform, scales the
 * holder up, starts the tweens, hands the transform to the callback and records the preview.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DG.Tweening;
using RaldeRa.Gifts;
using Modules.Rooms.Scripts.Configs.Gifts;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Zenject;

public class RoomItemPreview : GiftsManager.IOverrideItemShower
{
	[Inject]
	private DiContainer m_diContainer;

	private GameObject m_itemPreview;
	// Counts the hides, so a preview still loading when it is hidden is not shown.
	private int m_hides;

	public bool IsSupportItem(GiftConfig item)
	{
		return item is RoomItemGiftConfig;
	}

	public bool IsShowed()
	{
		return m_itemPreview != null;
	}

	public async void Show(GiftConfig gift, UI3DObject ui3dObj, Action<Transform> callback)
	{
		// The cast gives null for other config types, so Show relies on callers having checked
		// IsSupportItem.
		var roomItemGiftConfig = gift as RoomItemGiftConfig;
		var item = roomItemGiftConfig.AssetConfig;
		int hides = m_hides;
		var itemPreview = await Addressables.InstantiateAsync(item.Asset, ui3dObj.transform).Task;
		// Hidden while it loaded: the preview goes at once.
		if (hides != m_hides)
		{
			UnityEngine.Object.Destroy(itemPreview);
			return;
		}
		itemPreview.transform.localPosition = Vector3.zero;
		itemPreview.transform.localRotation = Quaternion.identity;
		itemPreview.transform.localScale = Vector3.one;
		// Animators on children, including inactive ones, are switched off so only the tweens move
		// the preview.
		foreach (var animator in itemPreview.GetComponentsInChildren<Animator>(true)) animator.enabled = false;
		ui3dObj.transform.LocalScaleTransition(Vector3.one * item.ItemDetailScaleDefault,
			Vector3.one * item.ItemDetailScaleCase,
			ui3dObj.lightCaseConfig.appearAnimationDuration,
			ui3dObj.lightCaseConfig.appearAnimationCurve).Start();

		var (rotateTween, levitationTween) = RotateAndBounceAnimation(itemPreview.transform);
		rotateTween.Play();
		levitationTween.Play();
		callback(itemPreview.transform);
		// The preview is stored only after the callback, so IsShowed stays false until setup has
		// finished.
		m_itemPreview = itemPreview;
	}

	public void Hide()
	{
		m_hides++;
		UnityEngine.Object.Destroy(m_itemPreview);
	}

	private (Tweener, Tweener) RotateAndBounceAnimation(Transform transform)
	{
		return transform.RotateAndBounceAnimation();
	}
}
