using System.Collections.Generic;

/// <summary>
/// Holds the game's modules for the scripts that navigate between them; bound once for the whole game.
/// </summary>
public class ModulesController
{
    private readonly List<ModuleInstance> m_modules = new List<ModuleInstance>();

    public void Register(ModuleInstance module)
    {
        m_modules.Add(module);
    }

    /// <summary>
    /// Shows the named module and hides the others.
    /// </summary>
    public void Show(string name)
    {
        foreach (ModuleInstance module in m_modules)
        {
            if (module.Name == name)
                module.Show();
            else
                module.Hide();
        }
    }
}
