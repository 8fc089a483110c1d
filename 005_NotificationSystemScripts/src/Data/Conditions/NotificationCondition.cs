/*
 * Base asset for send conditions; each subclass inspects the notification data and returns true to
 * allow sending.
 */
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.Conditions
{
    public abstract class NotificationCondition : ScriptableObject
    {
        public abstract bool IsCanSendNotification(NotificationData.NotificationData notificationData);
    }
}
