/*
 * Contract for a runnable step that reports when it finishes, with a success flag.
 */
using System;

namespace Commands
{
    public interface ICommand
    {
        void Execute();
        event Action<ICommand, bool> Completed;
    }
}
