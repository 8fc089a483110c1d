// UnityEngine.RectTransformUtility: working replacement of the screen-point test; the rectangle is the RectTransform's position, less the pivot's share of its scaled size, in pixels.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			if (rect == null)
				return false;
			Vector3 scale = rect.lossyScale;
			var size = new Vector2(rect.sizeDelta.x * scale.x, rect.sizeDelta.y * scale.y);
			float minX = rect.position.x - rect.pivot.x * size.x, minY = rect.position.y - rect.pivot.y * size.y;
			return screenPoint.x >= minX && screenPoint.x < minX + size.x && screenPoint.y >= minY && screenPoint.y < minY + size.y;
		}
	}
}
