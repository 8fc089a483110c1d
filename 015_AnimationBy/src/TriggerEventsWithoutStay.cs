using System;
using UnityEngine;

/// <summary>
/// No OnTriggerStay method is declared, so Unity sends this component only enter and exit contacts.
/// </summary>
public class TriggerEventsWithoutStay : MonoBehaviour
{
    public event Action<Collider> OnTriggerEntered;

    public event Action<Collider> OnTriggerExited;

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }
}
