/*
 * Marker base: UIManager parents these under the windows layer and shows the fade.
 */
namespace UI.Framework.Core.Windows
{
    public abstract class WindowView : AbstractView
    {
    }
}
