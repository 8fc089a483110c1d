using UnityEngine;

/// <summary>
/// The levels' play statistics (PlayerPrefs): how often each level was started and how many of its
/// bombs were defused; a level's datum is its starts.
/// </summary>
public static class BombStatsCalculator
{
    public static void AddLevelStart(int level) => PlayerPrefs.SetInt("LevelStarts_" + level, GetDatum(level) + 1);

    public static void AddBombComplete(int level) => PlayerPrefs.SetInt("BombsCompleted_" + level, GetBombsCompleted(level) + 1);

    public static int GetDatum(int level) => PlayerPrefs.GetInt("LevelStarts_" + level, 0);

    public static int GetBombsCompleted(int level) => PlayerPrefs.GetInt("BombsCompleted_" + level, 0);
}
