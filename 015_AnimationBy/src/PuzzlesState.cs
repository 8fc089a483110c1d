using System;
using System.Collections.Generic;
using System.Linq;

namespace Model.User
{
    /// <summary>
    /// The puzzles the user has opened, in order ("bomb1", "bomb2"...), each with the unix time it opened at.
    /// </summary>
    [Serializable]
    public class PuzzlesState
    {
        private const string PuzzleName = "bomb";

        public List<long> OpenedAt = new List<long>();

        /// <summary>The last puzzle opened by the given unix time, or null when none was.</summary>
        public string LastOpened(long timestamp)
        {
            int opened = OpenedAt.Count(time => time <= timestamp);
            return opened == 0 ? null : PuzzleName + opened;
        }

        /// <summary>Opens the next puzzle now.</summary>
        public void OpenNew()
        {
            OpenedAt.Add(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }
    }
}
