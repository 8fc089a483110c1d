// UnityEngine.RectTransform: plain stand-in; a Transform type for UI fields that keeps its anchors, pivot and size (rect: sizeDelta around the pivot), layout is not computed.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }

		public Vector2 anchorMin { get; set; }

		public Vector2 anchorMax { get; set; }

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta { get; set; }

		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}
}
