/*
 * DOTween helpers for transforms. LocalScaleTransition only builds a ScaleTransition for the
 * caller to Start. The two builders return endless rotate and bounce tweens, kept alive and paused
 * until the caller plays them.
 */
using DG.Tweening;
using UnityEngine;

public static class TransformExtensions
{
	public static ScaleTransition LocalScaleTransition(this Transform transform, Vector3 from, Vector3 to, float duration,
		AnimationCurve curve)
	{
		return new ScaleTransition(transform, from, to, duration, curve);
	}

	public static (Tweener rotateTween, Tweener bounceTween) RotateAndBounceAnimation(
		this Transform transform, float bounceYOffset = 1f, float rotateSpeed = 0.5f, float bounceSpeed = 1f)
	{
		// rotateSpeed is the number of seconds per full turn, so the default 0.5 spins twice a
		// second.
		var rotateTween = transform.DOLocalRotate(new Vector3(0, 360f, 0), rotateSpeed, RotateMode.FastBeyond360)
			.SetLoops(-1).SetEase(Ease.Linear);

		var maxPoint = transform.localPosition + Vector3.up * bounceYOffset;

		// The delay runs once, before the first loop. With defaults the tween waits 1 s, then bobs
		// 1 unit up and back, each leg taking 1 s.
		var bounceTween = transform.DOLocalMoveY(maxPoint.y, bounceSpeed)
			.SetDelay(bounceSpeed)
			.SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

		rotateTween.SetAutoKill(false);
		bounceTween.SetAutoKill(false);
		rotateTween.Pause();
		bounceTween.Pause();

		return (rotateTween, bounceTween);
	}

	public static (Tweener rotate, Tweener bounce) LevitationAnimation(
		this Transform transform, float rotateYAngle = 20f, float bounceYOffset = 0.5f, float rotateSpeed = 0.3f,
		float bounceSpeed = 0.7f)
	{
		var startRotation = transform.localRotation.eulerAngles;

		var randomAngle = .5f;

		// randomAngle is a fixed 0.5, so with defaults each 20° swing takes 0.15 s.
		var rotateTween = transform.DOLocalRotate(startRotation + new Vector3(0, rotateYAngle, 0), rotateSpeed * randomAngle)
			.SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

		var maxPoint = transform.localPosition + Vector3.up * bounceYOffset;

		var bounceTween = transform.DOLocalMoveY(maxPoint.y, bounceSpeed)
			.SetDelay(bounceSpeed)
			.SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

		rotateTween.SetAutoKill(false);
		bounceTween.SetAutoKill(false);
		rotateTween.Pause();
		bounceTween.Pause();

		return (rotateTween, bounceTween);
	}
}
