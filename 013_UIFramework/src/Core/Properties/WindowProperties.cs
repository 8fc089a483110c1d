/*
 * Window opening settings carrying nothing beyond the view's config entry.
 */
using UI.Framework.Core.Factory.Config;

namespace UI.Framework.Core.Properties
{
    public class WindowProperties : IWindowProperties
    {
        public ViewConfigData ViewConfig { get; set; }
    }
}
