/*
 * Condition asset that lets a notification through only while fewer than periodInHours hours have
 * passed since the app was last paused. It reads the in-memory leave time that NotificationManager
 * records on pause.
 */
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Extensions;
using System;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.Conditions
{
    [CreateAssetMenu(menuName = "NotificationSystem/Conditions/DidntPlayedCondition", fileName = "DidntPlayedCondition")]
    public class DidntPlayedCondition : NotificationCondition
    {
        [Tooltip("Hours since the last pause within which the notification can be sent.")]
        public int periodInHours;

        #region Public methods

        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            return IsPlayerPlayingYet();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Checks if player playing game.
        /// </summary>
        /// <returns>Status of is player playing.</returns>
        private bool IsPlayerPlayingYet()
        {
            // Both times are UTC. For example, leaving at 10:00 and checking at 12:30 with
            // periodInHours 3 gives 2.5 < 3, so the result is true. If no pause was recorded in
            // this run, the leave time is DateTime.MinValue and the result is false.
            bool result = (DateTime.UtcNow - NotificationStatistics.LeaveSessionDateTime).TotalHours < periodInHours;

            return result;
        }

        #endregion
    }
}
