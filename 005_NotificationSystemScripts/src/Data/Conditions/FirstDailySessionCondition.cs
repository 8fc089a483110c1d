/*
 * Allows a notification only during the first session of the day and at most once per day, storing
 * the fire time of each approved send in NotificationStatistics under a key made from the
 * notification's name.
 */
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using NotificationSystem.Scripts.Extensions;
using System;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.Conditions
{
    [CreateAssetMenu(fileName = "NewFirstDailySessionCondition", menuName = "Notification Configuration/Conditions/First Daily Session Condition")]
    public class FirstDailySessionCondition : NotificationCondition
    {
        private const string DELIVERED_DATE_KEY = "NS_delivered_date_";

        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            bool result = IsFirstDailySession() && !IsNotificationWasDelivered(notificationData);

            if (result)
            {
                // Recording happens inside the check itself, so a caller that asks but then does
                // not send still marks this fire time as delivered.
                NotificationStatistics.SetDateTime(DELIVERED_DATE_KEY + notificationData.name, notificationData.FireTimeData.FireTime);
            }

            return result;
        }

        private bool IsFirstDailySession()
        {
            // A count of 0, or anything above 1, blocks sending.
            return NotificationStatistics.DailySessionsCount == 1;
        }

        private bool IsNotificationWasDelivered(NotificationData.NotificationData notificationData)
        {
            // The fire time of the last send: delivered today once it is today and has passed.
            DateTime deliveredDate = NotificationStatistics.GetDateTime(DELIVERED_DATE_KEY + notificationData.name, DateTime.MinValue);

            // Example: if the stored time is 18:00 today and it is now 12:00, this returns false,
            // so the notification is approved again and the stored time is overwritten.
            return deliveredDate.Date == DateTime.Today && deliveredDate <= DateTime.Now;
        }
    }
}
