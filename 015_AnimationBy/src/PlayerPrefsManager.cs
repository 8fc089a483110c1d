/*
 * Static helpers that keep a high score and per-type action counters in PlayerPrefs.
 */
using UnityEngine;
 
 public class PlayerPrefsManager : MonoBehaviour {
 
    private static string KEY_HIGHSCORE = "key_highscore";
 
    public static int GetHighScore()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a score that was never saved reads as
        // 0.
        int highScore_ = PlayerPrefs.GetInt(KEY_HIGHSCORE);
        return highScore_;
    }
 
    /// <summary>
    /// Counts the player's useful actions of each type.
    /// </summary>
    public static void AddUsefulAction(ActionType type)
    {
        string key = "useful_action_" + type;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
    }

    public static void SaveHighScore(int score) 
    {
        // Only a strictly higher score overwrites the stored one.
        if (GetHighScore() < score)
        {
            PlayerPrefs.SetInt(KEY_HIGHSCORE, score);
        }       
    }
 }
