// UnityEngine.UI components: plain stand-ins that keep their values and raise their events.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		private float m_value;

		/// <summary>
		/// Unlike Unity's Slider, changing minValue or maxValue here does not re-clamp value.
		/// </summary>
		public float minValue { get; set; }

		public float maxValue { get; set; } = 1f;

		public Slider.SliderEvent onValueChanged { get; set; } = new Slider.SliderEvent();

		public float value
		{
			get => m_value;
			set
			{
				float clamped = Mathf.Clamp(value, minValue, maxValue);
				if (clamped == m_value)
					return;
				m_value = clamped;
				onValueChanged.Invoke(m_value);
			}
		}

		public class SliderEvent : UnityEvent<float>
		{
		}
	}
}
