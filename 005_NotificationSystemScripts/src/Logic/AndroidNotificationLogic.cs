#if UNITY_ANDROID
using System.Collections;
using UnityEngine;
using Unity.Notifications.Android;
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using NotificationSystem.Scripts.Extensions;

namespace NotificationSystem.Scripts.Logic
{
    public class AndroidNotificationLogic : NotificationLogic
    {
        #region Fields

        private const string NOTIFICATION_CHANNEL_ID = "channel_id";
        private const string NOTIFICATION_CHANNEL_NAME = "Default Channel";
        private const string NOTIFICATION_CHANNEL_DESCRIPTION = "Generic notifications";

        #endregion

        #region Public methods

        /// <summary>
        /// Register default notification channel.
        /// </summary>
        public override void RegisterNotificationChannel()
        {
            AndroidNotificationCenter.RegisterNotificationChannel(
            new AndroidNotificationChannel()
            {
                Id = NOTIFICATION_CHANNEL_ID,
                Name = NOTIFICATION_CHANNEL_NAME,
                Importance = Importance.Default,
                Description = NOTIFICATION_CHANNEL_DESCRIPTION,
            });
        }

        /// <summary>
        /// Notification access is granted without asking on this platform.
        /// </summary>
        public override IEnumerator CheckNotificationAccess()
        {
            NotificationStatistics.IsAllowStatusChecked = true;
            NotificationEvents.OnAccessStatusChecked?.Invoke(SubscriptionStatus.Yes);
            yield break;
        }

        /// <summary>
        /// Checks if app was open from notification.
        /// </summary>
        public override void CheckIfOpenFromNotification()
        {
            var notificationIntentData = AndroidNotificationCenter.GetLastNotificationIntent();

            if (notificationIntentData != null)
            {
                NotificationAnalytics.SendNotificationResult(NotificationResultType.Complete);
                NotificationEvents.OnOpenFromNotification?.Invoke();
            }
        }

        /// <summary>
        /// Setup notification.
        /// </summary>
        /// <param name="notificationData">Notification data.</param>
        public override void SetupNotification(NotificationData notificationData)
        {
            if (!notificationData.IsCanSendNotification())
            {
                return;
            }

            var androidNotification = GetNotification(notificationData);
            int notificationId = AndroidNotificationCenter.SendNotification(androidNotification, NOTIFICATION_CHANNEL_ID);

            if (notificationId != -1)
            {
                RegisteredNotifications++;
            }
        }

        /// <summary>
        /// Cancels all local push notifications.
        /// </summary>
        public override void CancelAllLocalNotifications()
        {
            AndroidNotificationCenter.CancelAllNotifications();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets notification.
        /// </summary>
        /// <param name="notificationData">Notification data.</param>
        /// <returns>Android Notification data.</returns>
        private AndroidNotification GetNotification(NotificationData notificationData)
        {
            var notification = new AndroidNotification()
            {
                Title = notificationData.Title,
                Text = notificationData.SubTitle,
                FireTime = notificationData.FireTimeData.FireTime
            };

            return notification;
        }

        #endregion
    }
}
#endif
