/*
 * Marks opening settings as a window's; it adds no members.
 */
namespace UI.Framework.Core.Properties
{
    public interface IWindowProperties : IViewProperties
    {
    }
}
