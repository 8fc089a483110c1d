/*
 * Allows a notification only while NotificationStatistics reports at most one session, so a count
 * of zero also passes; the notification data itself is ignored.
 */
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using NotificationSystem.Scripts.Extensions;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.Conditions
{
    [CreateAssetMenu(fileName = "NewFirstSessionCondition", menuName = "Notification Configuration/Conditions/First Session Condition")]
    public class FirstSessionCondition : NotificationCondition
    {
        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            return IsFirstSession();
        }

        private bool IsFirstSession()
        {
            return NotificationStatistics.SessionsCount <= 1;
        }
    }
}
