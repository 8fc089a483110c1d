using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the loot objects assigned in the Inspector.
/// </summary>
public class ContentContainer : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> LootList = null;

    /// <summary>
    /// Shows one of the loot objects, picked at random, and hides the others.
    /// </summary>
    private void Awake()
    {
        var shown = Random.Range(0, LootList.Count);
        for (var i = 0; i < LootList.Count; i++)
        {
            LootList[i].SetActive(i == shown);
        }
    }
}
