/*
 * Base for composite commands that collect child commands before running them.
 */
namespace Commands
{
    public abstract class MacroCommand: AbstractCommand
    {
        public abstract void Add(ICommand command);
    }
}
