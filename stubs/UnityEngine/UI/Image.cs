// UnityEngine.UI.Image: plain stand-in that keeps its sprite, colour and fill.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		public float fillAmount
		{
			get => m_fillAmount;
			set => m_fillAmount = Mathf.Clamp01(value);
		}

		private float m_fillAmount = 1f;
	}
}
