using System;
using System.Collections.Generic;

namespace Model.User
{
    /// <summary>
    /// The player's bomb stats, saved with the user: the bomb package's modules and time, the tools,
    /// the rotation speed, the timer's level and the stars of the levels played.
    /// </summary>
    [Serializable]
    public class UserStatsModule
    {
        public int ModulesInBomb;
        public float TimeBombs;
        public int Speed = 60;
        public ToolsStats Tools = new ToolsStats();
        public TimerStats Timer = new TimerStats();
        public StarsStats Stars = new StarsStats();

        [Serializable]
        public class ToolsStats
        {
            public bool Available = true;
        }

        [Serializable]
        public class TimerStats
        {
            public int Level;
        }

        [Serializable]
        public class StarsStats
        {
            /// <summary>The levels played to their end.</summary>
            public List<int> Levels = new List<int>();

            public void Update(int level)
            {
                if (!Levels.Contains(level))
                    Levels.Add(level);
            }
        }
    }
}
