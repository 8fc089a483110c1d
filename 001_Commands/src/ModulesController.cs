using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds the game's modules for the scripts that navigate between them; bound once for the whole game.
/// </summary>
public class ModulesController
{
	private readonly List<ModuleInstance> m_modules = new List<ModuleInstance>();
	private readonly Stack<ModuleInstance> m_openedModules = new Stack<ModuleInstance>();

	public void Register(ModuleInstance module) => m_modules.Add(module);

	/// <summary>The bomb's modules by their type, as the level manager sets them up.</summary>
	public Dictionary<ModuleType, List<ModuleClass>> TypeToModuleListMap { get; } = new Dictionary<ModuleType, List<ModuleClass>>();

	public ModuleInstance GetModule(string name) => m_modules.FirstOrDefault(module => module.Name == name);

	/// <summary>
	/// Shows the module and its interface, over the modules opened before it.
	/// </summary>
	public void ShowModule(string name)
	{
		ModuleInstance module = GetModule(name);
		module.Show();
		module.ShowUI();
		m_openedModules.Push(module);
	}

	/// <summary>
	/// Hides the module opened last, going back to the one under it.
	/// </summary>
	public void Back()
	{
		if (m_openedModules.Count > 0)
			m_openedModules.Pop().Hide();
	}
}
