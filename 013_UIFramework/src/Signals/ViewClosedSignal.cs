using UI.Framework.Core.Factory.Config;

namespace UI.Framework.Signals
{
    /// <summary>
    /// Fired by a view's close button; the manager closes the open view of this config's id.
    /// </summary>
    public class ViewClosedSignal
    {
        public ViewClosedSignal(ViewConfigData viewConfig)
        {
            ViewConfig = viewConfig;
        }

        public ViewConfigData ViewConfig { get; }
    }
}
