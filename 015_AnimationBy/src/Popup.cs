using System;
using UnityEngine;

/// <summary>
/// A popup of the scene that the UI manager shows by its type; closing it hides it and tells its listeners.
/// </summary>
public class Popup : MonoBehaviour
{
    [SerializeField] private PopupType m_type;

    public PopupType Type => m_type;

    public event Action OnPopupClosedEvent;

    /// <summary>The scene's one popup is shown again and again: the listeners of a show go when it closes.</summary>
    public void Close()
    {
        gameObject.SetActive(false);
        OnPopupClosedEvent?.Invoke();
        OnPopupClosedEvent = null;
    }
}
