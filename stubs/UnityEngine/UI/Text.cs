// UnityEngine.UI.Text: plain stand-in that keeps its text and colour.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";

		public Color color { get; set; } = Color.white;
	}
}
