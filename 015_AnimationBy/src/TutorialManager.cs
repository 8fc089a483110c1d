using UnityEngine;

/// <summary>
/// The first level's tutorial: the first level teaches, its swipe hint shows once, and the
/// tutorial is over once a bomb of it has been defused (the player is past level 1).
/// </summary>
public static class TutorialManager
{
    private const string SwipeKey = "TutorialSwipe";

    /// <summary>The level the player is at (the game's "CurrentLevel").</summary>
    public static int Level => PlayerPrefs.GetInt(PlayerPrefsKeys.ReachedLevelRaldetraKey, GameUtils.DEFAULT_LEVEL);

    public static bool IsTutorialLevel => Level <= 1;

    public static bool HasCompletedOneBomb => Level > 1;

    public static bool IsTutorialFinished => HasCompletedOneBomb;

    public static bool HasCompletedTutorialSwipe => PlayerPrefs.GetInt(SwipeKey, 0) == 1;

    /// <summary>The tutorial step shown now: 0 while the level's first bomb is played.</summary>
    public static int CurrentTutorialType { get; private set; }

    /// <summary>The latest tutorial step reached.</summary>
    public static BombTutorialManager.TutorialType GetLatest() =>
        HasCompletedTutorialSwipe ? BombTutorialManager.TutorialType.None : BombTutorialManager.TutorialType.Swipe;

    public static bool CanPlayTutorial(BombTutorialManager.TutorialType latest, BombTutorialManager.TutorialType type) => latest == type;

    /// <summary>Marks the step done, once.</summary>
    public static void TryOccurOneOnce(bool hasCompleted, BombTutorialManager.TutorialType type)
    {
        if (!hasCompleted && type == BombTutorialManager.TutorialType.Swipe)
            PlayerPrefs.SetInt(SwipeKey, 1);
    }

    public static void OnBombLevelStarts(BombInfo bomb)
    {
        CurrentTutorialType = 0;
    }

    public static void OnNewTool(Tool tool)
    {
        Debug.Log($"New tool {tool}");
    }

    public static void ShowMissionsBombScreen()
    {
        Object.FindObjectOfType<InstructionsPanel>()?.gameObject.SetActive(true);
    }
}
