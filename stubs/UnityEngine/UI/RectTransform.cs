// UnityEngine.RectTransform: plain stand-in; a Transform type for UI fields, layout is not computed.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
	}
}
