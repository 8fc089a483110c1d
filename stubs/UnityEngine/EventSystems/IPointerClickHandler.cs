// UnityEngine.EventSystems.IPointerClickHandler: working replacement of the UI event system's interface; the host calls it as the event system would.
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
