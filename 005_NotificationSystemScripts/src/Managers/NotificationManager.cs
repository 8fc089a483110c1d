/*
 * Drives the notification system from a scene object. On start and on every resume it updates
 * session statistics, and on start and on every pause it reschedules the configured notifications.
 * Scheduling goes through a platform NotificationLogic created once from the config asset. Each
 * reschedule cancels pending local notifications before re-adding those whose conditions pass, so
 * repeated pauses do not stack duplicates. The pause time recorded here feeds both the resume
 * session check and DidntPlayedCondition.
 */
using NotificationSystem.Scripts.Data.Configs;
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Extensions;
using NotificationSystem.Scripts.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NotificationSystem.Scripts.Managers
{
    public class NotificationManager : MonoBehaviour
    {
        #region Fields

        private const string LAST_PLAYED_DATE_KEY = "NS_last_played_date";

        [SerializeField]
        private NotificationConfig m_config = null;

        [SerializeField]
        private List<NotificationData> m_notifications = null;

        private NotificationLogic m_notificationLogic = null;

        #endregion

        #region Unity methods

        /// <summary>
        /// Unity method Start.
        /// </summary>
        private void Start()
        {
            // The daily reset runs before the session count, so a first launch on a new day counts
            // DailySessionsCount up from zero.
            IsNeedToResetDailyStatistics();

            HandleStatistics();

            SetupNotifications();
        }

        /// <summary>
        /// On app pause handler to track game session.
        /// </summary>
        /// <param name="isPause">Application is paused status.</param>
        private void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                // Recorded before rescheduling, so conditions evaluated during this setup see the
                // new leave time.
                NotificationStatistics.LeaveSessionDateTime = DateTime.UtcNow;
                SetupNotifications();
            }
            else
            {
                IsNeedToResetDailyStatistics();
                HandleStatistics();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Setup notification system. 
        /// </summary>
        public void SetupNotifications()
        {
            InitializeNotificationLogic();

            // The access check runs as a coroutine started on this component. Cancelling before
            // the loop clears notifications scheduled by an earlier call.
            m_notificationLogic.RegisterNotificationChannel();
            StartCoroutine(m_notificationLogic.CheckNotificationAccess());
            m_notificationLogic.CheckIfOpenFromNotification();
            m_notificationLogic.CancelAllLocalNotifications();

            foreach (NotificationData notificationData in m_notifications)
            {
                m_notificationLogic.SetupNotification(notificationData);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Cancels all local notifications.
        /// </summary>
        private void CancelAllLocalNotifications()
        {
            InitializeNotificationLogic();
            m_notificationLogic.CancelAllLocalNotifications();
        }

        /// <summary>
        /// Initializes notification logic.
        /// </summary>
        private void InitializeNotificationLogic()
        {
            // Lazy: the logic comes from m_config on first use and is reused afterwards, so
            // m_config must be assigned.
            if (m_notificationLogic == null)
            {
                m_notificationLogic = m_config.GetNotificationLogic();
            }
        }

        /// <summary>
        /// Handles statistics data.
        /// </summary>
        private void HandleStatistics()
        {
            // SessionsCount rises on every start and resume. DailySessionsCount rises only on a
            // fresh launch or after a pause longer than an hour.
            NotificationStatistics.SessionsCount++;
            NotificationStatistics.EnterSessionDateTime = DateTime.UtcNow;

            if (IsItNewSessionAfterPause())
            {
                NotificationStatistics.DailySessionsCount++;
            }
        }

        /// <summary>
        /// Check is need to reset daily statistics.
        /// </summary>
        /// <returns>Status of new daily session.</returns>
        private bool IsNeedToResetDailyStatistics()
        {
            DateTime yesterday = DateTime.Today.AddDays(-1);
            // Defaulting to yesterday makes a first-ever launch count as a new day. Both sides are
            // local midnight values. Today is saved afterwards, so later calls on the same day
            // return false.
            DateTime lastPlayedDate = CustomPlayerPrefs.GetDateTime(LAST_PLAYED_DATE_KEY, yesterday);

            bool result = (DateTime.Today > lastPlayedDate);

            if (result)
            {
                NotificationStatistics.DailySessionsCount = 0;
            }

            CustomPlayerPrefs.SetDateTime(LAST_PLAYED_DATE_KEY, DateTime.Today);

            return result;
        }

        /// <summary>
        /// Check is it new session after pause.
        /// </summary>
        /// <returns>Status of new session after pause.</returns>
        private bool IsItNewSessionAfterPause()
        {
            // Minutes elapsed since the last pause, in UTC. For example, paused at 10:00: back at
            // 10:45 gives 45, so false; back at 11:30 gives 90, so true. On a fresh launch the
            // leave time is DateTime.MinValue, so the result is true.
            bool result = ((DateTime.UtcNow - NotificationStatistics.LeaveSessionDateTime).TotalSeconds / 60.00) > 60.00;
            return result;
        }

        #endregion
    }
}
