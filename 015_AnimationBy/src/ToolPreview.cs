/*
 * Shows a tool gift as a rotating, bobbing 3D preview under a UI3DObject. IsSupportItem accepts a
 * gift only when it equals an instrument config whose status is withLevels. Show instantiates that
 * config's prefab through the Zenject container and replaces any earlier preview. It then scales
 * the holder up, starts the tweens and hands the transform to the callback.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Zenject;
using RaldeRa.Gifts;
using static ModuleInstrument;

public class ToolPreview : GiftsManager.IOverrideItemShower
{
	private GameObject toolPreview;

	[Inject]
	private DiContainer diContainer;

	[Inject]
	private ModuleInstruments instruments;

	public bool IsSupportItem(GiftConfig item)
	{
		return instruments.Configs.Any(itemData => item == itemData && itemData.options.Status == StatusOption.withLevels);
	}

	public void Show(GiftConfig gift, UI3DObject ui3dObj, Action<Transform> callback)
	{
		// First throws when no config matches, so Show expects a gift that IsSupportItem accepted.
		var itemData = instruments.Configs.First(c => c == gift);

		if (toolPreview != null)
		{
			UnityEngine.Object.Destroy(toolPreview);
		}

		// Going through the container lets Zenject inject the new object. Local position keeps the
		// prefab's value.
		var item = diContainer.InstantiatePrefab(itemData.Prefab, ui3dObj.transform);
		item.transform.localRotation = Quaternion.identity;
		item.transform.localScale = Vector3.one;

		ui3dObj.transform.LocalScaleTransition(Vector3.one * itemData.options.ItemDetailScaleDefault,
			Vector3.one * itemData.options.ItemDetailScaleCase,
			ui3dObj.lightCaseConfig.appearAnimationDuration,
			ui3dObj.lightCaseConfig.appearAnimationCurve).Start();

		var (rotateTween, levitationTween) = RotateAndBounceAnimation(item.transform);
		rotateTween.Play();
		levitationTween.Play();
		callback(item.transform);
		toolPreview = item;
	}

	public void Hide()
	{
		UnityEngine.Object.Destroy(toolPreview);
	}

	private void ShowToolProgressThirdScreen(Instrument tool)
	{
	}

	private (Tweener, Tweener) RotateAndBounceAnimation(Transform transform)
	{
		return transform.RotateAndBounceAnimation();
	}
}
