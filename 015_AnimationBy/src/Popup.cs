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

    public void Close()
    {
        gameObject.SetActive(false);
        OnPopupClosedEvent?.Invoke();
    }
}
