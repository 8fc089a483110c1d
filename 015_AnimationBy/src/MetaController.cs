using System;
using UnityEngine;

/// <summary>
/// The meta layer's controller in its scene; a mini-game tells it when the player has completed it.
/// Instance is null while no meta controller is loaded.
/// </summary>
public class MetaController : MonoBehaviour
{
    public static MetaController Instance { get; private set; }

    /// <summary>Raised when a mini-game reports that the player completed it.</summary>
    public event Action NavigCompleted;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void OnNavigComplete()
    {
        NavigCompleted?.Invoke();
    }
}
