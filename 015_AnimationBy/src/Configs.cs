/// <summary>The game's general settings that the modules read.</summary>
public static class Configs
{
    public static GeneralConfig General { get; set; } = new GeneralConfig();
}
