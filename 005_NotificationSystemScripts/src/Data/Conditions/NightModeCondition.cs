/*
 * Blocks a notification whose fire time falls inside a configured quiet window, comparing hours
 * and minutes as minutes since midnight and ignoring the date.
 */
using System;
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.Conditions
{
    [CreateAssetMenu(fileName = "NewNightModeCondition", menuName = "Notification Configuration/Conditions/Night Mode Condition")]
    public class NightModeCondition : NotificationCondition
    {
        [Tooltip("From which time notifications can not be sent.")]
        [SerializeField] private TimeData m_notSendingFrom;
        [Tooltip("Until what time notifications can not be sent.")]
        [SerializeField] private TimeData m_notSendingTo;

        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            return !IsNightModeHandled(notificationData.FireTimeData.FireTime);
        }

        private bool IsNightModeHandled(DateTime notificationTime)
        {
            // Example: a window from 22:00 (1320) to 07:00 (420) wraps, so 23:30 (1410) is blocked
            // while 07:00 is allowed because the end is exclusive; equal bounds block nothing.
            int time = notificationTime.Hour * 60 + notificationTime.Minute;
            int from = m_notSendingFrom.hours * 60 + m_notSendingFrom.minutes;
            int to = m_notSendingTo.hours * 60 + m_notSendingTo.minutes;

            // A window that ends before it starts runs across midnight.
            return from <= to ? (time >= from && time < to) : (time >= from || time < to);
        }
    }
}
