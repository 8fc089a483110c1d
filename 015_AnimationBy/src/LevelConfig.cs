using UnityEngine;

/// <summary>
/// The wire mini-game's levels, in play order: how many wires each shows, its timer, and what a win gives.
/// </summary>
[CreateAssetMenu(fileName = "LevelConfig", menuName = "Bomb/LevelConfig")]
public class LevelConfig : ScriptableObject
{
    public Level[] Levels;

    [System.Serializable]
    public class Level
    {
        /// <summary>The level draws its wire count from minWireAmount to maxWireAmount, both included.</summary>
        public int minWireAmount;
        public int maxWireAmount;
        /// <summary>The order value of the wire to cut first.</summary>
        public int forcedFirstWireIndex;
        public bool useTimerForLevel;
        /// <summary>Seconds on the clock, drawn between x and y.</summary>
        public Vector2 levelTimeRange;
        /// <summary>Seconds the popup shows the wire order before the level starts.</summary>
        public float timeToShowWireOrder;
        public int pointsWin;
        public int winCoins;
        /// <summary>The clock value the timer analytics count from.</summary>
        public int lostAtNSecondsRemaining;
    }
}
