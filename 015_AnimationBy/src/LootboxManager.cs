using System;
using UnityEngine;

/// <summary>
/// The result screen's lootbox step: the lootbox window shown over the results, until the player closes it.
/// </summary>
public class LootboxManager : MonoBehaviour
{
    /// <summary>Raised when the player closes the window, which ends the results.</summary>
    public event Action OnClosedEvent;

    public void Show(ResultUIScreen resultScreen)
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        OnClosedEvent?.Invoke();
    }
}
