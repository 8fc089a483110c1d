using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves, scales and turns a transform to a target over a duration, through DOTween.
/// </summary>
public class TweenKit_TweenActions
{
    public Tween MoveTo(Transform target, Vector3 position, float duration, Ease easeType = Ease.Linear)
        => target.DOMove(position, duration).SetEase(easeType);

    public Tween ScaleTo(Transform target, Vector3 scale, float duration, Ease easeType = Ease.Linear)
        => target.DOScale(scale, duration).SetEase(easeType);

    public Tween RotateTo(Transform target, Vector3 eulerAngles, float duration, Ease easeType = Ease.Linear)
        => target.DORotate(eulerAngles, duration).SetEase(easeType);
}
