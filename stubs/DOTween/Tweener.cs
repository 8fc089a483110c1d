// DOTween's Tweener (DG.Tweening): working replacement; a tween of one value between a start (read when it begins) and an end.
using System;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		private readonly Action m_start;
		private readonly Action<float> m_apply;
		private bool m_started;

		internal Tweener(Action start, Action<float> apply, float duration)
		{
			m_start = start;
			m_apply = apply;
			Duration = duration;
		}

		internal override void Apply(float position)
		{
			if (!m_started)
			{
				m_started = true;
				m_start?.Invoke();
			}
			m_apply(EaseCurve != null ? EaseCurve.Evaluate(position) : EaseFunction.Evaluate(EaseType, position));
		}
	}
}
