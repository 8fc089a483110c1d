// DOTween's uniform-scale and slider shortcuts and WaitForCompletion (DG.Tweening): working replacement, as ShortcutExtensions.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class UIShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		public static Tweener DOValue(this Slider target, float endValue, float duration) =>
			DOTween.To(() => target.value, v => target.value = v, endValue, duration);

		/// <summary>A coroutine yielding this waits until the tween has completed or been killed.</summary>
		public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitWhile(() => !t.Killed);
	}
}
