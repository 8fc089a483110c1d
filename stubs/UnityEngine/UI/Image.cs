// UnityEngine.UI.Image: plain stand-in that keeps its colour.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
