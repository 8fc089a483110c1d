using NotificationSystem.Scripts.Data.Constants;
using NotificationSystem.Scripts.Enums;
using System;
using UnityEngine;

namespace NotificationSystem.Scripts.Data
{
    /// <summary>
    /// Weekly fire moment given as a UTC weekday, hour and minute.
    /// </summary>
    [Serializable]
    public struct FireTimeData
    {
        #region Fields

        [Tooltip("Time in UTC.")]
        [SerializeField]
        private WeekDayType m_day;

        [Tooltip("Time in UTC")]
        [SerializeField]
        private int m_hours;

        [Tooltip("Time in UTC")]
        [SerializeField]
        private int m_minutes;

        #endregion

        #region Properties

        public DateTime FireTime => GetFireTime();

        #endregion

        #region Private methods

        /// <summary>
        /// Gets fire time in local time.
        /// </summary>
        /// <returns></returns>
        private DateTime GetFireTime()
        {
            // The hour must be 0 to 23 and the minute 0 to 59, or the constructor throws. The UTC
            // time is converted to local time; the weekday compared is the UTC one, as configured.
            DateTime result = new DateTime(
                    year: DateTime.UtcNow.Year,
                    month: DateTime.UtcNow.Month,
                    day: DateTime.UtcNow.Day,
                    hour: m_hours,
                    minute: m_minutes,
                    second: 0).ToLocalTime();

            // This relies on WeekDayType matching DayOfWeek numbering. For example, a target of 1
            // with today at 3 gives -2, then 5 days ahead. AnyDay targets today.
            int offset = m_day == WeekDayType.AnyDay ? 0 : (int)m_day - (int)result.ToUniversalTime().DayOfWeek;

            // A fire time already past today moves to the next target day.
            if (offset < 0 || (offset == 0 && result <= DateTime.Now))
            {
                offset += m_day == WeekDayType.AnyDay ? 1 : NotificationSystemConstants.MAX_DAYS_IN_WEEK;
            }

            result = result.AddDays(offset);

            return result;
        }

        #endregion
    }
}
