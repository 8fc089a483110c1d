using UnityEngine;

/// <summary>A module's interactive part: its colliders take taps until its interactions end.</summary>
public class InteractableObject : MonoBehaviour
{
    public void DisableInteractions()
    {
        foreach (var collider in GetComponentsInChildren<Collider>(true))
            collider.enabled = false;
    }
}
