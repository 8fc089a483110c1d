using UI.Framework.Core.Factory.Config;

namespace UI.Framework.Core.Properties
{
    /// <summary>
    /// Settings a view is opened with; the manager sets the view's config entry, which its close
    /// signal carries.
    /// </summary>
    public interface IViewProperties
    {
        ViewConfigData ViewConfig { get; set; }
    }
}
