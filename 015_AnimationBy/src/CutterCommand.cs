using System.Linq;

/// <summary>The cutter tool's first level: the lowest level of a cutter tool in the tools' config.</summary>
public static class CutterCommand
{
    public static bool IsFirstLevel(int level) =>
        BombGameManager.instance.InstrumentsConfig.Configs.Where(t => t.m_id.StartsWith("tool_cutter")).Select(t => t.LevelId).DefaultIfEmpty(-1).Min() == level;
}
