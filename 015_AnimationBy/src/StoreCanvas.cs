using UnityEngine;

/// <summary>
/// The store's canvas; active while the store is shown.
/// </summary>
public class StoreCanvas : MonoBehaviour
{
    public static StoreCanvas Instance { get; private set; }

    public bool IsActive => gameObject.activeInHierarchy;

    private void Awake()
    {
        Instance = this;
    }
}
