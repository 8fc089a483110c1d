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

		public Sequence AppendInterval(float interval)
		{
			Duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) => InsertCallback(Duration, callback);

		/// <summary>The tween starts where the sequence ends now (its delay waits for the sequence's time), and the sequence ends with it.</summary>
		public Sequence Append(Tween tween)
		{
			m_lastStart = Duration;
			tween.Delay += Duration;
			Duration += tween.Delay - m_lastStart + tween.Duration;
			return this;
		}

		/// <summary>The tween starts with the one appended last.</summary>
		public Sequence Join(Tween tween)
		{
			tween.Delay += m_lastStart;
			Duration = System.Math.Max(Duration, tween.Delay + tween.Duration);
			return this;
		}

		private float m_lastStart;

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
