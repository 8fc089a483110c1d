/*
 * Panel properties with an added message string.
 */
namespace UI.Framework.Core.Properties
{
    public class NotificationPanelProperties : PanelProperties
    {
        public string Message { get; set; }
    }
}
