using UnityEngine;

/// <summary>The bomb game's general config asset, as the level manager holds it.</summary>
public class Config : ScriptableObject
{
}
