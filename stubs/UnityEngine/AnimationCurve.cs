// UnityEngine.AnimationCurve and Keyframe: working replacement; Evaluate interpolates linearly between keys and clamps at the ends.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField]
		private Keyframe[] m_keys;

		public AnimationCurve(params Keyframe[] keys) => m_keys = keys;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

		public int length => m_keys.Length;

		public Keyframe this[int index] => m_keys[index];

		public float Evaluate(float time)
		{
			if (m_keys.Length == 0)
				return 0f;
			if (time <= m_keys[0].time)
				return m_keys[0].value;
			for (int i = 1; i < m_keys.Length; i++)
			{
				if (time <= m_keys[i].time)
				{
					Keyframe a = m_keys[i - 1], b = m_keys[i];
					// Unity eases between keys by their tangents, so only curves made by Linear
					// give the same values there as here.
					return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
				}
			}
			return m_keys[m_keys.Length - 1].value;
		}
	}
}
