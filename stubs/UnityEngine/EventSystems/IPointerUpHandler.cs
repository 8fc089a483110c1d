// UnityEngine.EventSystems.IPointerUpHandler: working replacement of the UI event system's interface; the host calls it as the event system would.
namespace UnityEngine.EventSystems
{
	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
