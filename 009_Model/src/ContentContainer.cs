using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the loot objects assigned in the Inspector.
/// </summary>
public class ContentContainer : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> LootList = null;

    private void Awake()
    {
    }
}
