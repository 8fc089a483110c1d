// UnityEngine.EventSystems.IPointerUpHandler: plain stand-in (the interface only; the host calls OnPointerUp).
namespace UnityEngine.EventSystems
{
	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
