// UnityEngine.RectTransform: plain stand-in; a Transform type for UI fields that keeps its size (sizeDelta, rect centred on the pivot), layout is not computed.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
	}
}
