using UnityEngine;

/// <summary>A level won: its wins are counted (PlayerPrefs); the first win moves the player on to a new level.</summary>
public static class CompleteLevelCommand
{
    public static int Wins(int level) => PlayerPrefs.GetInt("LevelWins_" + level, 0);

    public static void Execute(int level) => PlayerPrefs.SetInt("LevelWins_" + level, Wins(level) + 1);

    public static bool IsFirstWin(int level) => Wins(level) <= 1;
}
