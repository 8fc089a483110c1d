// UnityEngine.UI.LayoutRebuilder: plain stand-in; layout is not computed.
namespace UnityEngine.UI
{
	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
		}
	}
}
