// DOTween's TweenExtensions (DG.Tweening): working replacement of the controls the code calls.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		public static bool IsActive(this Tween t) => t != null && !t.Killed;

		public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
	}
}
