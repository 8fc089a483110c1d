/*
 * Shared static delegates for access-check results and opens from a notification; they are plain
 * fields, so assigning with = replaces every earlier subscriber.
 */
using System;
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;

namespace NotificationSystem.Scripts.Extensions
{
    public static class NotificationEvents
    {
        public static Action<SubscriptionStatus> OnAccessStatusChecked;

        public static Action OnOpenFromNotification;
    }
}
