// UnityEngine.UI.RawImage: plain stand-in that keeps its texture and texture coordinates (uvRect).
namespace UnityEngine.UI
{
	public class RawImage : MonoBehaviour
	{
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get; set; }
	}
}
