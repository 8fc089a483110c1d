using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bomb game's saved progress (PlayerPrefs): the player's overall progress and which of the
/// level's modules were saved as solved.
/// </summary>
public class DataSaver
{
    private const string ProgressKey = "PlayerOverallProgress";

    public static readonly DataSaver instance = new DataSaver();

    public static List<bool> savedModules = new List<bool>();

    public int playerOverallProgress
    {
        get => PlayerPrefs.GetInt(ProgressKey, 0);
        set => PlayerPrefs.SetInt(ProgressKey, value);
    }

    public void SaveData()
    {
        PlayerPrefs.Save();
    }

    /// <summary>A new level starts with no module saved as solved.</summary>
    public void ResetData()
    {
        savedModules.Clear();
    }
}
