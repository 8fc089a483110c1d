// DOTween's DOTween (DG.Tweening): working replacement; holds the running tweens and advances them each frame by the engine's time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		private static readonly List<Tween> s_tweens = new List<Tween>();
		private static DOTweenComponent s_runner;

		static DOTween() => EngineHost.Resetting += () => Clear();

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0f;
			return Add(new Tweener(() => start = getter(), t => setter(start + (endValue - start) * t), duration));
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			Vector3 start = default;
			return Add(new Tweener(() => start = getter(), t => setter(Vector3.LerpUnclamped(start, endValue, t)), duration));
		}

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			Vector2 start = default;
			return Add(new Tweener(() => start = getter(), t => setter(start + (endValue - start) * t), duration));
		}

		public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
		{
			Quaternion start = default;
			return Add(new Tweener(() => start = getter(), t => setter(Quaternion.SlerpUnclamped(start, endValue, t)), duration));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			Color start = default;
			return Add(new Tweener(() => start = getter(), t => setter(new Color(start.r + (endValue.r - start.r) * t, start.g + (endValue.g - start.g) * t, start.b + (endValue.b - start.b) * t, start.a + (endValue.a - start.a) * t)), duration));
		}

		public static Sequence Sequence() => Add(new Sequence());

		/// <summary>Kills every tween (a fresh start of the player).</summary>
		public static void Clear(bool destroy = false)
		{
			// destroy is ignored here and the runner is only forgotten, unlike DOTween, whose
			// Clear(true) also destroys its GameObject and resets its settings.
			s_tweens.Clear();
			s_runner = null;
		}

		internal static T Add<T>(T tween) where T : Tween
		{
			if (s_runner == null)
			{
				s_runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
				Object.DontDestroyOnLoad(s_runner.gameObject);
			}
			s_tweens.Add(tween);
			return tween;
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tween tween in s_tweens.ToArray())
				if (tween.Advance(deltaTime))
					s_tweens.Remove(tween);
			s_tweens.RemoveAll(t => t.Killed);
		}
	}
}
