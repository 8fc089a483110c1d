/*
 * Wraps a delegate that does the work and is handed a callback. Calling that callback with a bool
 * completes the command with that result, so a delegate that never calls it leaves the command
 * incomplete.
 */
using System;

namespace Commands.custom
{
    public class ActionCommand : AbstractCommand
    {
        private readonly Action<Action<bool>> m_action;

        public ActionCommand(Action<Action<bool>> action)
        {
            m_action = action;
        }

        public override void Execute()
        {
            m_action.Invoke(OnCompleted);
        }

        public class Factory : Zenject.PlaceholderFactory<Action<Action<bool>>, ActionCommand>
        {
        }
    }
}
