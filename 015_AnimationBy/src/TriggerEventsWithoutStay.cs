using System;
using UnityEngine;

/// <summary>
/// No OnTriggerStay method is declared, so Unity sends this component only enter and exit contacts.
/// </summary>
public class TriggerEventsWithoutStay : MonoBehaviour
{
    public event Action<Collider> OnTriggerEntered;

    public event Action<Collider> OnTriggerExited;

    private Action<Collider> m_onTrigger;
    private Action<Collider> m_onEnter;
    private Action<Collider> m_onExit;

    /// <summary>
    /// Callbacks for any contact (enter or exit), for enters and for exits; a null one is skipped.
    /// </summary>
    public void SetCallbacks(Action<Collider> onTrigger, Action<Collider> onEnter, Action<Collider> onExit)
    {
        m_onTrigger = onTrigger;
        m_onEnter = onEnter;
        m_onExit = onExit;
    }

    private void OnTriggerEnter(Collider other)
    {
        OnTriggerEntered?.Invoke(other);
        m_onTrigger?.Invoke(other);
        m_onEnter?.Invoke(other);
    }

    private void OnTriggerExit(Collider other)
    {
        OnTriggerExited?.Invoke(other);
        m_onTrigger?.Invoke(other);
        m_onExit?.Invoke(other);
    }
}
