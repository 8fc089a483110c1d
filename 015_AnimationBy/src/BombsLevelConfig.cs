using UnityEngine;

/// <summary>
/// The vanilla bomb boxes the level manager may keep for a level (its serialized levelBombs).
/// </summary>
public class BombsLevelConfig : ScriptableObject
{
}
