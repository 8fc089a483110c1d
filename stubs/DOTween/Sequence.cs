// DOTween's Sequence (DG.Tweening): working replacement; callbacks placed on one timeline, run as the engine's time passes them.
using System.Collections.Generic;

namespace DG.Tweening
{
	public class Sequence : Tween
	{
		private readonly List<(float time, TweenCallback callback)> m_callbacks = new List<(float, TweenCallback)>();
		private float m_last = -1f;

		internal Sequence() => EaseType = Ease.Linear;

		public Sequence InsertCallback(float atPosition, TweenCallback callback)
		{
			m_callbacks.Add((atPosition, callback));
			Duration = System.Math.Max(Duration, atPosition);
			return this;
		}

		internal override void Apply(float position)
		{
			float time = position * Duration;
			foreach (var (at, callback) in m_callbacks.ToArray())
				if (at > m_last && at <= time)
					callback?.Invoke();
			m_last = time;
		}
	}
}
