// UnityEngine.UI.GridLayoutGroup: plain stand-in that keeps its cell size and spacing; layout is not computed.
namespace UnityEngine.UI
{
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

		public Vector2 spacing { get; set; }
	}
}
