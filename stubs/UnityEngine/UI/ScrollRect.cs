// UnityEngine.UI.ScrollRect: plain stand-in that keeps whether it scrolls horizontally and its normalized position (0 at the left end, 1 at the right).
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public bool horizontal { get; set; } = true;

		public float horizontalNormalizedPosition { get; set; }
	}
}
