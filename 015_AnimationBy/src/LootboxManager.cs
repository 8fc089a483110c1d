using UnityEngine;

/// <summary>
/// The result screen's lootbox step: the lootbox window shown over the results.
/// </summary>
public class LootboxManager : MonoBehaviour
{
    public void Show(ResultUIScreen resultScreen)
    {
        gameObject.SetActive(true);
    }
}
