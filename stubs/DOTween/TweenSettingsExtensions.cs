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

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.OnCompleteCallback = action;
			return t;
		}
	}
}
