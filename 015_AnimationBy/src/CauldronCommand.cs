using System.Collections.Generic;

/// <summary>The cauldron levels, whose end goes to the workshop; none unless the game lists them.</summary>
public static class CauldronCommand
{
    public static readonly List<int> CauldronLevels = new List<int>();

    public static bool IsCauldron(int level) => CauldronLevels.Contains(level);
}
