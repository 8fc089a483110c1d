// UnityEngine.UI.HorizontalLayoutGroup: plain stand-in; a row of children, layout is not computed.
namespace UnityEngine.UI
{
	public class HorizontalLayoutGroup : LayoutGroup
	{
	}
}
