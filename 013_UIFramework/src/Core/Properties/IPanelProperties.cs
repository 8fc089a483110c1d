/*
 * Marks opening settings as a panel's; it adds no members.
 */
namespace UI.Framework.Core.Properties
{
    public interface IPanelProperties : IViewProperties
    {
    }
}
