/// <summary>
/// Lists the five tools: hand, cutter, screwdriver, sledgehammer and feet.
/// </summary>
public enum Tool
{
    Hand,
    Cutter,
    Screwdriver,
    Sledgehammer,
    Feet
}
