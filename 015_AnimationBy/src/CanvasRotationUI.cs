using UnityEngine;

/// <summary>
/// The game's rotation canvas; the bomb rotates only while it exists.
/// </summary>
public class CanvasRotationUI : MonoBehaviour
{
    public static CanvasRotationUI Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
