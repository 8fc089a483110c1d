// DOTween's TweenExtensions (DG.Tweening): working replacement of the controls the code calls.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		public static bool IsActive(this Tween t) => t != null && !t.Killed;

		public static T Pause<T>(this T t) where T : Tween
		{
			t.Playing = false;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			t.Playing = true;
			return t;
		}

		public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
	}
}
