using UnityEngine;

/// <summary>The bomb packages' presets: the standard package a level may be forced to.</summary>
public class BombLevelsConfigPresetController : ScriptableObject
{
    public BombsLevelConfigAddressable DefaultConfig;
}
