using UnityEngine;

/// <summary>
/// The level being played: the number the bomb game keeps as its current level.
/// </summary>
public static class LevelParameters
{
    public static int Level => PlayerPrefs.GetInt("CurrentLevel", 1);
}
