/*
 * Base for commands that may finish later. Subclasses implement Execute and call OnCompleted,
 * which sets IsCompleted before it raises Completed with the result.
 */
using System;

namespace Commands
{
    public abstract class AbstractCommand : ICommand
    {
        public bool IsCompleted { get; private set; }

        public event Action<ICommand, bool> Completed;

        public abstract void Execute();

        protected void OnCompleted(bool result)
        {
            IsCompleted = true;
            Completed?.Invoke(this, result);
        }
    }
}
