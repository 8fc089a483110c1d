/*
 * Fires one ShowRewardSignal with the flag given to its factory, then completes at once.
 */
using Commands;
using Zenject;

namespace RaldeRa.PeriodicReward.Commands
{
    /// <summary>
    /// Lets the periodic reward item show, or hides it, through ShowRewardSignal.
    /// </summary>
    public class ShowPeriodicRewardCommand : AbstractCommand
    {
        private readonly SignalBus m_signalBus;
        private readonly bool m_isShow;

        public ShowPeriodicRewardCommand(SignalBus signalBus, bool isShow)
        {
            m_signalBus = signalBus;
            m_isShow = isShow;
        }

        public override void Execute()
        {
            m_signalBus.Fire(new ShowRewardSignal { IsShowReward = m_isShow });
            // Completion is reported with success straight after the signal is fired.
            OnCompleted(true);
        }

        /// <summary>
        /// Zenject supplies the signal bus, and the caller's bool becomes m_isShow.
        /// </summary>
        public class Factory : PlaceholderFactory<bool, ShowPeriodicRewardCommand>
        {
        }
    }
}
