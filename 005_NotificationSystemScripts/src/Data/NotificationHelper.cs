using System;

namespace NotificationSystem.Scripts.Data
{
    public static class NotificationHelper
    {
        #region Public methods

        /// <summary>
        /// Checks that a notification at the given local time is still ahead of the current time.
        /// </summary>
        public static bool IsCanSendInCurrentTime(DateTime notificationTime)
        {
            return notificationTime > DateTime.Now;
        }

        #endregion
    }
}
