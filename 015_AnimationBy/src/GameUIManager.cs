using UnityEngine;

/// <summary>
/// The game's UI as the result panel reaches it: the game (the bomb's game manager and the HUD the bomb
/// returns under), the level played, and whether the player pays.
/// </summary>
public static class GameUIManager
{
    public class Game
    {
        public BombGameManager bombGameManager => BombGameManager.instance;
        public GameObject hud;
    }

    public class Levels
    {
        public Levels LevelModel => this;

        /// <summary>The level played, counted from 0.</summary>
        public int LevelNumber => LevelParameters.Level - 1;
    }

    public static Game GameController { get; } = new Game();

    public static Levels LevelController { get; } = new Levels();

    /// <summary>Nothing is bought in this build, so no player pays.</summary>
    public static bool IsPayer() => false;
}
