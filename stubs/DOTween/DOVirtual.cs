// DOTween's DOVirtual (DG.Tweening): working replacement; a delayed call runs after its time of the engine's clock.
namespace DG.Tweening
{
	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return DOTween.Sequence().InsertCallback(delay, callback);
		}

		/// <summary>Eases a value from one number to another, handing each step to the callback.</summary>
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			float value = from;
			return DOTween.To(() => value, v =>
			{
				value = v;
				onVirtualUpdate(v);
			}, to, duration);
		}
	}
}
