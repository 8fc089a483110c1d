using NotificationSystem.Scripts.Enums;
using UnityEngine;

namespace NotificationSystem.Scripts.Logic
{
    /// <summary>
    /// Reports what became of the notifications sent.
    /// </summary>
    public static class NotificationAnalytics
    {
        #region Public methods

        public static void SendNotificationResult(NotificationResultType result)
        {
            Debug.Log($"Notification result: {result}");
        }

        #endregion
    }
}
