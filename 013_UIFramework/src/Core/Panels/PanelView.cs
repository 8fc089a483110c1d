/*
 * Marker base for panels; UIManager treats any non-WindowView view as a panel.
 */
namespace UI.Framework.Core.Panels
{
    public abstract class PanelView : AbstractView
    {
    }
}
