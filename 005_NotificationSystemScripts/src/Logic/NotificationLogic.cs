using NotificationSystem.Scripts.Data.NotificationData;
using System.Collections;

namespace NotificationSystem.Scripts.Logic
{
    /// <summary>
    /// Platform-specific scheduling. RegisteredNotifications only grows and is never reset by this
    /// type.
    /// </summary>
    public abstract class NotificationLogic
    {
        #region Properties

        /// <summary>
        /// Registered notifications counter.
        /// </summary>
        public int RegisteredNotifications { get; protected set; } = 0;

        #endregion

        #region Public methods

        /// <summary>
        /// Register default notification channel.
        /// </summary>
        public abstract void RegisterNotificationChannel();

        /// <summary>
        /// Checks notification access and ask for it if it's not allow.
        /// </summary>
        public abstract IEnumerator CheckNotificationAccess();

        /// <summary>
        /// Checks if app was open from notification.
        /// </summary>
        public abstract void CheckIfOpenFromNotification();

        /// <summary>
        /// Setup notification.
        /// </summary>
        /// <param name="notificationData">Notification data.</param>
        public abstract void SetupNotification(NotificationData notificationData);

        /// <summary>
        /// Cancels all local push notifications.
        /// </summary>
        public abstract void CancelAllLocalNotifications();

        #endregion
    }
}
