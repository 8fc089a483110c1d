/*
 * Results that NotificationAnalytics.SendNotificationResult logs; Complete is the only one.
 */
namespace NotificationSystem.Scripts.Enums
{
    public enum NotificationResultType { Complete }
}
