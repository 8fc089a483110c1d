using System;
using System.Collections.Generic;

/// <summary>
/// The bonus levels offered to the player, each with the tool it gives, front first, and the levels seen.
/// </summary>
[Serializable]
public class BonusLevelsOffer
{
    [Serializable]
    public class BonusLevelDataModel
    {
        public int Level;
        public ToolDataModel Tool;
        public float CurrentProgress;
        public float CompleteProgress;
    }

    public Queue<BonusLevelDataModel> Levels = new Queue<BonusLevelDataModel>();

    public List<int> SeenLevels = new List<int>();
}
