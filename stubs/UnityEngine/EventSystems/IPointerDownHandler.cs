// UnityEngine.EventSystems.IPointerDownHandler: plain stand-in (the interface only; the host calls OnPointerDown).
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
