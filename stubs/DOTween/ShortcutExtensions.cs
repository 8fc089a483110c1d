// DOTween's ShortcutExtensions (DG.Tweening): working replacement of the transform, rect transform and material shortcuts the code calls.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
			DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration);

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
			DOTween.To(() => target.position, v => target.position = v, endValue, duration);

		public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
			DOTween.To(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);

		/// <summary>Punches the scale by the amount and comes back to where it started, as the real punch ends.</summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			Vector3 start = target.localScale;
			// vibrato and elasticity are ignored here: the scale makes one sine swell to start +
			// punch and back, while DOTween's punch shakes back and forth vibrato times.
			return DOTween.To(() => 0f, t => target.localScale = start + punch * Mathf.Sin(t * Mathf.PI), 1f, duration);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
			DOTween.To(() => target.rotation, q => target.rotation = q, Quaternion.Euler(endValue), duration);

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
			DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration);

		/// <summary>Moves by the offset, adding to other tweens running on the same position.</summary>
		public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration)
		{
			Vector3 applied = Vector3.zero;
			return DOTween.To(() => 0f, t =>
			{
				target.position += byValue * t - applied;
				applied = byValue * t;
			}, 1f, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
			DOTween.To(() => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);

		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) =>
			DOTween.To(() => target.localPosition.z, z => target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, z), endValue, duration);

		/// <summary>LocalAxisAdd turns by the end value from wherever the rotation is, so tweens at once add up.</summary>
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			if (mode == RotateMode.Fast)
				return DOTween.To(() => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration);
			// Every mode other than Fast is treated as LocalAxisAdd here, so FastBeyond360 and
			// WorldAxisAdd also turn by the value about local axes, unlike DOTween.
			float applied = 0f;
			return DOTween.To(() => 0f, t =>
			{
				target.localRotation = target.localRotation * Quaternion.Euler(endValue * (t - applied));
				applied = t;
			}, 1f, duration);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
			DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);

		public static Tweener DOAnchorMin(this RectTransform target, Vector2 endValue, float duration) =>
			DOTween.To(() => target.anchorMin, v => target.anchorMin = v, endValue, duration);

		public static Tweener DOAnchorMax(this RectTransform target, Vector2 endValue, float duration) =>
			DOTween.To(() => target.anchorMax, v => target.anchorMax = v, endValue, duration);

		public static Tweener DOPivot(this RectTransform target, Vector2 endValue, float duration) =>
			DOTween.To(() => target.pivot, v => target.pivot = v, endValue, duration);

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
			DOTween.To(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);

		public static Tweener DOColor(this Material target, Color endValue, string property, float duration) =>
			DOTween.To(() => target.GetColor(property), c => target.SetColor(property, c), endValue, duration);

		public static Tweener DOColor(this Material target, Color endValue, float duration) =>
			DOTween.To(() => target.color, c => target.color = c, endValue, duration);
	}
}
