/// <summary>
/// Holds the game's modules for the scripts that navigate between them; bound once for the whole game.
/// </summary>
public class ModulesController
{
}
