/*
 * Forwards EventSystem pointer down, up and click on this object to subscribers. Down and up go to
 * delegates assigned from code; click goes to a UnityEvent that can also be wired in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PointerHandler: MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public UnityAction<PointerEventData> onPointerDown;

    public UnityAction<PointerEventData> onPointerUp;

    public void OnPointerDown(PointerEventData pointerEventData)
    {
        // The delegates stay null until something subscribes, and the null-conditional then skips
        // the call.
        onPointerDown?.Invoke(pointerEventData);
    }

    public void OnPointerUp(PointerEventData pointerEventData)
    {
        onPointerUp?.Invoke(pointerEventData);
    }

    /// <summary>Raised when the pointer goes down and up on the object.</summary>
    public UnityEvent<PointerEventData> PointerClick = new UnityEvent<PointerEventData>();

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        PointerClick.Invoke(pointerEventData);
    }
}
