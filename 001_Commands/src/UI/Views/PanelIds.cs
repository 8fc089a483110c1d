/*
 * String identifiers for UI panels, kept as constants so that callers share one spelling.
 */
namespace UI.Views
{
    public static class PanelIds
    {
        public const string CoinsPanel = "CoinsPanel";
        public const string ButtonsPanel = "ButtonsPanel";
        public const string NotificationPanel = "NotificationPanel";
    }
}
