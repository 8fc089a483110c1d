// UnityEngine.EventSystems.PointerEventData: working replacement; the screen position a UI raycast is made at.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}

		public Vector2 position { get; set; }
	}
}
