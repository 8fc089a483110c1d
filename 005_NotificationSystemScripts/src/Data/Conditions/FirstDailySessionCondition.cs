using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.Conditions
{
    /// <summary>
    /// Rule for the first session of a calendar day; each condition is its own asset so rules can
    /// be combined per reminder.
    /// </summary>
    [CreateAssetMenu(fileName = "NewFirstDailySessionCondition", menuName = "Notification Configuration/Conditions/First Daily Session Condition")]
    public class FirstDailySessionCondition : NotificationCondition
    {
        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            return false;
        }

        /// <summary>
        /// Decides whether the current launch is the day's first, independent of any reminder.
        /// </summary>
        private bool IsFirstDailySession()
        {
            return false;
        }

        /// <summary>
        /// Checks one reminder's own history, so a reminder already delivered is not counted as
        /// new.
        /// </summary>
        private bool IsNotificationWasDelivered(NotificationData.NotificationData notificationData)
        {
            return false;
        }
    }
}
