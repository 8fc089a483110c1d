// UnityEngine.UI.ContentSizeFitter: plain stand-in; layout is not computed.
namespace UnityEngine.UI
{
	public class ContentSizeFitter : MonoBehaviour
	{
	}
}
