// DOTween's Sequence (DG.Tweening): working replacement; tweens and callbacks placed on one timeline.
using System.Collections.Generic;

namespace DG.Tweening
{
	public class Sequence : Tween
	{
		private readonly List<(float time, Tween tween)> m_tweens = new List<(float, Tween)>();
		private readonly List<(float time, TweenCallback callback)> m_callbacks = new List<(float, TweenCallback)>();
		private float m_last = -1f;

		internal Sequence() => EaseType = Ease.Linear;

		public Sequence Insert(float atPosition, Tween tween)
		{
			DOTween.Detach(tween);
			tween.Owner = this;
			atPosition += tween.Delay;
			tween.Delay = 0f;
			m_tweens.Add((atPosition, tween));
			Duration = System.Math.Max(Duration, atPosition + tween.Duration);
			return this;
		}

		public Sequence Append(Tween tween) => Insert(Duration, tween);

		public Sequence Join(Tween tween) => Insert(m_tweens.Count == 0 ? 0f : m_tweens[m_tweens.Count - 1].time, tween);

		public Sequence InsertCallback(float atPosition, TweenCallback callback)
		{
			m_callbacks.Add((atPosition, callback));
			Duration = System.Math.Max(Duration, atPosition);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) => InsertCallback(Duration, callback);

		public Sequence AppendInterval(float interval)
		{
			Duration += interval;
			return this;
		}

		internal override void Apply(float position)
		{
			float time = position * Duration;
			foreach (var (start, tween) in m_tweens)
				if (!tween.Killed && time >= start)
					tween.Advance(time - start - tween.Elapsed);
			foreach (var (at, callback) in m_callbacks)
				if (at > m_last && at <= time)
					callback?.Invoke();
			m_last = time;
		}
	}
}
