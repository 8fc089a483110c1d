/*
 * Holds session statistics for the notification system. The counter and flag properties read and
 * write PlayerPrefs on every access, so they persist between launches. The enter and leave times
 * live only in static memory for the current process. NotificationManager updates these values on
 * start, pause and resume, and conditions such as DidntPlayedCondition read them.
 */
using System;
using UnityEngine;

namespace NotificationSystem.Scripts.Extensions
{
    public static class NotificationStatistics
    {
        #region Fields

        private const string SESSIONS_COUNT_KEY = "NS_sessions_count";
        private const string DAILY_SESSIONS_COUNT_KEY = "NS_daily_sessions_count";
        private const string PLAYED_GAMES_IN_SESSION = "NS_played_games_in_session";
        private const string IS_ALLOW_STATUS_CHECKED_KEY = "NS_is_allow_status_checked";

        #endregion

        #region Properties

        public static int SessionsCount
        {
            get
            {
                int result = PlayerPrefs.GetInt(SESSIONS_COUNT_KEY, 0);
                return result;
            }
            set
            {
                PlayerPrefs.SetInt(SESSIONS_COUNT_KEY, value);
            }
        }

        /// <summary>
        /// Persisted as 1 or 0 because PlayerPrefs has no bool slot; a missing key reads false.
        /// </summary>
        public static bool IsAllowStatusChecked
        {
            get
            {
                int value = PlayerPrefs.GetInt(IS_ALLOW_STATUS_CHECKED_KEY, 0);
                return value == 1;
            }
            set
            {
                PlayerPrefs.SetInt(IS_ALLOW_STATUS_CHECKED_KEY, value ? 1 : 0);
            }
        }

        public static int DailySessionsCount
        {
            get
            {
                int result = PlayerPrefs.GetInt(DAILY_SESSIONS_COUNT_KEY, 0);
                return result;
            }
            set
            {
                PlayerPrefs.SetInt(DAILY_SESSIONS_COUNT_KEY, value);
            }
        }

        public static int PlayedGamesInSession
        {
            get
            {
                int result = PlayerPrefs.GetInt(PLAYED_GAMES_IN_SESSION, 0);
                return result;
            }
            set
            {
                PlayerPrefs.SetInt(PLAYED_GAMES_IN_SESSION, value);
            }
        }

        /// <summary>
        /// Not persisted: both start as DateTime.MinValue on each launch until NotificationManager
        /// assigns them UtcNow.
        /// </summary>
        public static DateTime EnterSessionDateTime { get; set; }

        public static DateTime LeaveSessionDateTime { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Stores and reads a DateTime under any caller-chosen key through CustomPlayerPrefs. An
        /// absent key returns the given default, or DateTime.MinValue if none is passed.
        /// </summary>
        public static void SetDateTime(string key, DateTime dateTime)
        {
            CustomPlayerPrefs.SetDateTime(key, dateTime);
        }

        public static DateTime GetDateTime(string key, DateTime defaultValue = default)
        {
            return CustomPlayerPrefs.GetDateTime(key, defaultValue);
        }

        #endregion
    }
}
