/*
 * Signal carrying a freshly made, still inactive view to UIManager.
 */
using UI.Framework.Core;

namespace UI.Framework.Signals
{
    public class ViewCreatedSignal
    {
        public AbstractView View { get; set; }
    }
}
