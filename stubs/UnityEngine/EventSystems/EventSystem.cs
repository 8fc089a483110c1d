// UnityEngine.EventSystems.EventSystem: working replacement of the UI raycast; the UI images and texts whose screen rectangle holds the position are hit.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		/// <summary>The event system enabled last.</summary>
		public static EventSystem current { get; set; }

		private void OnEnable()
		{
			current = this;
		}

		private void OnDisable()
		{
			if (current == this)
				current = null;
		}

		/// <summary>
		/// Adds every active UI image or text of the loaded scenes whose RectTransform's rectangle (its position, less
		/// the pivot's share of its scaled size) holds the position; the position and the rectangles are in pixels, and a
		/// rectangle of no size holds nothing.
		/// </summary>
		/// <summary>Whether the touch of that finger (the mouse for -1) is over a UI image or text.</summary>
		public bool IsPointerOverGameObject(int pointerId)
		{
			Vector2 position = Input.mousePosition;
			foreach (Touch touch in Input.Touches)
				if (touch.fingerId == pointerId)
					position = touch.position;
			var results = new List<RaycastResult>();
			RaycastAll(new PointerEventData(this) { position = position }, results);
			return results.Count > 0;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			foreach (GameObject go in EngineHost.AllGameObjects().Where(g => g.activeInHierarchy))
			{
				if (!(go.transform is RectTransform rect) || go.GetComponent<Image>() == null && go.GetComponent<Text>() == null && go.GetComponent<TMPro.TMP_Text>() == null)
					continue;
				Vector3 scale = rect.lossyScale;
				var size = new Vector2(rect.sizeDelta.x * scale.x, rect.sizeDelta.y * scale.y);
				float minX = rect.position.x - rect.pivot.x * size.x, minY = rect.position.y - rect.pivot.y * size.y;
				Vector2 p = eventData.position;
				if (p.x >= minX && p.x < minX + size.x && p.y >= minY && p.y < minY + size.y)
					raycastResults.Add(new RaycastResult { gameObject = go });
			}
		}
	}
}
