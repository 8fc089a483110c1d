/*
 * Passes each object that enters this collider's trigger to the subscribers.
 */
using System;
using UnityEngine;

public class IkeaPartItemTrigger : MonoBehaviour
{
    public event Action<GameObject> OnTriggeringEvent;

    private void OnTriggerEnter(Collider other)
    {
        OnTriggeringEvent?.Invoke(other.gameObject);
    }
}
