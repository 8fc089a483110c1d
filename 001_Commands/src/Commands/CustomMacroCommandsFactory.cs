/*
 * Builds a new composite command on each call. Parallel gives a ParallelCommand, and every other
 * MacroCommandType value falls through to a SequenceCommand.
 */
using Zenject;

namespace Commands
{
    public sealed class CustomMacroCommandsFactory:IFactory<MacroCommandType, MacroCommand>
    {
        public MacroCommand Create(MacroCommandType commandType)
        {
            switch (commandType)
            {
                case MacroCommandType.Parallel:
                    return new ParallelCommand();
                default:
                    return new SequenceCommand();
            }
        }
    }
}
