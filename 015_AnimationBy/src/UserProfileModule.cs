using System;

namespace Model.User
{
    /// <summary>
    /// The player's profile, saved with the user: the level started now and before it, and the level
    /// starts the daily and specials banks count.
    /// </summary>
    [Serializable]
    public class UserProfileModule
    {
        public LevelStartData CurrentLevelStartData = new LevelStartData();
        public LevelStartBank DailyBank = new LevelStartBank();
        public LevelStartBank SpecialsBank = new LevelStartBank();

        [Serializable]
        public class LevelStartData
        {
            public int CurrentLevel;
            public int LastLevel;
        }

        [Serializable]
        public class LevelStartBank
        {
            public int LevelStarts;

            public void AddLevelStart() => LevelStarts++;
        }
    }
}
