using System.Linq;

/// <summary>The screwdriver tool's first level: the lowest level of a screwdriver tool in the tools' config.</summary>
public static class ScrewdriverCommand
{
    public static bool IsFirstLevel(int level) =>
        BombGameManager.instance.InstrumentsConfig.Configs.Where(t => t.m_id.StartsWith("tool_screwdriver")).Select(t => t.LevelId).DefaultIfEmpty(-1).Min() == level;
}
