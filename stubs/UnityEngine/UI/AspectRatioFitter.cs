// UnityEngine.UI.AspectRatioFitter: plain stand-in that keeps its aspect ratio; layout is not computed.
namespace UnityEngine.UI
{
	public class AspectRatioFitter : MonoBehaviour
	{
		public float aspectRatio { get; set; } = 1f;
	}
}
