using System.Collections.Generic;

namespace CALRIRO.Model
{
    /// <summary>
    /// The rooms' saved state: how many times each room has been upgraded.
    /// </summary>
    public class RoomsData
    {
        public Dictionary<int, int> Levels { get; set; } = new Dictionary<int, int>();

        /// <summary>
        /// A room never upgraded is at level 0.
        /// </summary>
        public int GetLevel(int roomIndex) => Levels.TryGetValue(roomIndex, out int level) ? level : 0;
    }
}
