/// <summary>The ids of the tool gifts.</summary>
public static class ToolIds
{
    public const string CloseSolderingIronCtBonus = "close_soldering_iron_ct_bonus";
}
