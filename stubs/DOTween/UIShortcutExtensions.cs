// DOTween's uniform and Y scale and slider shortcuts, DOKill and WaitForCompletion (DG.Tweening): working replacement, as ShortcutExtensions.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class UIShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		private static readonly ConditionalWeakTable<Component, List<Tween>> s_byTarget = new ConditionalWeakTable<Component, List<Tween>>();

		/// <summary>The tween is kept under its transform, for DOKill.</summary>
		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			Tweener tween = DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
			s_byTarget.GetOrCreateValue(target).Add(tween);
			return tween;
		}

		/// <summary>Kills (or completes) the tweens kept under the target; tells how many there were.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			if (!s_byTarget.TryGetValue(target, out List<Tween> tweens))
				return 0;
			Tween[] killed = tweens.ToArray();
			tweens.Clear();
			foreach (Tween tween in killed)
				tween.Kill(complete);
			return killed.Length;
		}

		public static Tweener DOValue(this Slider target, float endValue, float duration) =>
			DOTween.To(() => target.value, v => target.value = v, endValue, duration);

		/// <summary>A coroutine yielding this waits until the tween has completed or been killed.</summary>
		public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitWhile(() => !t.Killed);
	}
}
