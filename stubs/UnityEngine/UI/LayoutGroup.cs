// UnityEngine.UI.LayoutGroup: plain stand-in; the base of the layout groups, layout is not computed.
namespace UnityEngine.UI
{
	public abstract class LayoutGroup : MonoBehaviour
	{
	}
}
