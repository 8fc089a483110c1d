// DOTween's TweenSettingsExtensions (DG.Tweening): working replacement of the settings the code calls.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.EaseType = ease;
			return t;
		}

		/// <summary>The curve's value over the tween's time (0..1) is the share of the way from start to end.</summary>
		public static T SetEase<T>(this T t, UnityEngine.AnimationCurve curve) where T : Tween
		{
			t.EaseCurve = curve;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.OnStartCallback = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.OnKillCallback = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.OnCompleteCallback = action;
			return t;
		}
	
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.Loops = loops;
			t.LoopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.Delay = delay;
			return t;
		}

		/// <summary>The stand-in keeps every tween until it is killed or ends.</summary>
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween => t;
	}
}
