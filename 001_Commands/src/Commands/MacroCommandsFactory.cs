using Zenject;

namespace Commands
{
    /// <summary>
    /// Creates the macro command of a type; bound to CustomMacroCommandsFactory.
    /// </summary>
    public class MacroCommandsFactory : PlaceholderFactory<MacroCommandType, MacroCommand>
    {
    }
}
