using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards pointer down and up to delegates. Because they are public fields, plain assignment
/// replaces any existing subscriber.
/// </summary>
public class PointerHandler: MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityAction<PointerEventData> onPointerDown;

    public UnityAction<PointerEventData> onPointerUp;

    public void OnPointerDown(PointerEventData pointerEventData)
    {
        onPointerDown?.Invoke(pointerEventData);
    }

    public void OnPointerUp(PointerEventData pointerEventData)
    {
        onPointerUp?.Invoke(pointerEventData);
    }
}
