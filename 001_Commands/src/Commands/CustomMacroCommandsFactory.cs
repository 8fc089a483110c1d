using Zenject;

namespace Commands
{
    /// <summary>
    /// Zenject factory mapping a MacroCommandType to a MacroCommand.
    /// </summary>
    public sealed class CustomMacroCommandsFactory:IFactory<MacroCommandType, MacroCommand>
    {
        public MacroCommand Create(MacroCommandType commandType)
        {
            return null;
        }
    }
}
