/*
 * Declares settings types for safe-area sizes, per-URL overrides, a storage-size override, screen
 * device kinds and wave-function shapes.
 */
using System;
using UnityEngine;

public struct SafeAreaSettings
{
    public string Name;
    public int Height;
    public int Width;
    public bool IsDownButton;
}

[Serializable]
public class CustomUrlProperty
{
    public string UrlName;
    public bool UseCustomUrl;
    public string Url;
}

[Serializable]
public class MaxStorageSizeProperty
{
    public bool UseCustomMaxStorageSize;
    public long Size;
}

public enum EScreenDeviceType
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 names no member.
    /// </summary>
    normal = 1,
    monobrow = 2,
    monobrow_and_down = 3
}

public enum enWaveFunctions
{
    sinus,
    triangle,
    square,
    sawtooth,
    inverted_saw,
    noise
}
