using DG.Tweening;
using UnityEngine;

/// <summary>
/// A local scale change of a transform from one scale to another over a duration, eased by a curve.
/// </summary>
public class ScaleTransition
{
	private readonly Transform m_transform;
	private readonly Vector3 m_from;
	private readonly Vector3 m_to;
	private readonly float m_duration;
	private readonly AnimationCurve m_curve;

	public ScaleTransition(Transform transform, Vector3 from, Vector3 to, float duration, AnimationCurve curve)
	{
		m_transform = transform;
		m_from = from;
		m_to = to;
		m_duration = duration;
		m_curve = curve;
	}

	/// <summary>Sets the start scale and eases to the end scale; the curve maps elapsed time (0..1) to progress.</summary>
	public Tweener Start()
	{
		m_transform.localScale = m_from;
		return DOVirtual.Float(0f, 1f, m_duration,
			t => m_transform.localScale = Vector3.LerpUnclamped(m_from, m_to, m_curve.Evaluate(t)));
	}
}
