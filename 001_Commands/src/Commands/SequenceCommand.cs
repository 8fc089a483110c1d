/*
 * Runs queued commands one at a time in the order they were added, starting each only after the
 * previous one raises Completed. It then completes with true and ignores the children's results.
 */
using System.Collections.Generic;

namespace Commands
{
    public sealed class SequenceCommand: MacroCommand
    {
        private readonly Queue<ICommand> _commands = new Queue<ICommand>();

        public override void Add(ICommand command)
        {
            _commands.Enqueue(command);
        }

        public override void Execute()
        {
            RunNextCommand();
        }

        private void OnCommandCompleted(ICommand command, bool result)
        {
            // The handler is removed first, so a child that raises Completed again cannot advance
            // the queue a second time.
            command.Completed -= OnCommandCompleted;

            RunNextCommand();
        }

        private void RunNextCommand()
        {
            // An empty queue completes at once. A child that completes during its own Execute
            // re-enters this method recursively, so the call stack grows with each synchronous
            // child.
            if(_commands.Count > 0)
            {
                var command = _commands.Dequeue();
                command.Completed += OnCommandCompleted;
                command.Execute();
            }
            else
            {
                OnCompleted(true);
            }
        }
    }
}
