// UnityEngine.TextMesh: plain stand-in keeping its text and colour.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";

		public Color color { get; set; } = Color.white;
	}
}
