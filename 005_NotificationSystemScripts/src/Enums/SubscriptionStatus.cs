/*
 * Two-value result of an access check, passed through OnAccessStatusChecked.
 */
namespace NotificationSystem.Scripts.Enums
{
    public enum SubscriptionStatus { Yes, No }
}
