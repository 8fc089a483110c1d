// UnityEngine.Light: plain stand-in that keeps the light's colour, intensity and range.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;

		public float intensity { get; set; } = 1f;

		public float range { get; set; } = 10f;
	}
}
