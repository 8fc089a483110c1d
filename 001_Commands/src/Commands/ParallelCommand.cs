/*
 * Starts every added command at once and completes with true once each child has raised Completed,
 * whatever result the children report.
 */
using System.Collections.Generic;

namespace Commands 
{
    public sealed class ParallelCommand: MacroCommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();

        public override void Add(ICommand command)
        {
            _commands.Add(command);
        }

        public override void Execute()
        {
            // Iterates over a copy because a child that completes inside its own Execute removes
            // itself from _commands, and removing from the live list would break this enumeration.
            foreach(var command in _commands.ToArray())
            {
                command.Completed += OnCommandCompleted;
                command.Execute();
            }
        }

        private void OnCommandCompleted(ICommand command, bool result)
        {
            command.Completed -= OnCommandCompleted;

            _commands.Remove(command);

            // Reached only from a child's completion, so if no commands were added, Execute never
            // completes this command.
            if(_commands.Count == 0)
                OnCompleted(true);
        }
    }
}
