using System;
using UnityEngine;

/// <summary>
/// The bomb as an item: its dimension in cells.
/// </summary>
[Serializable]
public class BombItem
{
    public Vector3 dimension = Vector3.one;
}
