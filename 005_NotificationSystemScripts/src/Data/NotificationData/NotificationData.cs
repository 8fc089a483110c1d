/*
 * Base ScriptableObject for one scheduled notification, holding serialized title, subtitle, weekly
 * fire time and send conditions. Platform logic calls IsCanSendNotification first, then reads
 * Title, SubTitle and FireTimeData.FireTime to build the notification. Subclasses may override the
 * text and fire time properties.
 */
using NotificationSystem.Scripts.Data.Conditions;
using NotificationSystem.Scripts.Enums;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.NotificationData
{
    public abstract class NotificationData : ScriptableObject
    {
        #region Fields

        [SerializeField]
        protected string m_title = "Competition ended";

        [SerializeField]
        protected string m_subTitle = "Get bonus for participation";

        [SerializeField]
        protected FireTimeData m_fireTimeData = default;

        [SerializeField]
        protected List<NotificationCondition> m_conditions = default;

        #endregion

        #region Properties

        public virtual string Title => m_title;

        public virtual string SubTitle => m_subTitle;

        public DateTime ReceivedDate { get; set; }

        /// <summary>
        /// FireTime is recomputed from the current clock on every read, so two reads can differ.
        /// </summary>
        public virtual FireTimeData FireTimeData => m_fireTimeData;

        #endregion

        #region Unity methods

        /// <summary>
        /// Editor context-menu helper; running it also evaluates the conditions, which updates
        /// ReceivedDate.
        /// </summary>
        [ContextMenu("CheckDate")]
        public void CheckDate()
        {
            Debug.LogError($"Name {name}; Time {FireTimeData.FireTime}; Can be sanded {IsCanSendNotification()}");
        }

        [ContextMenu("TestNightMode")]
        public void TestNightMode()
        {
            bool nightNotifications = true;
            Debug.LogError($"Name {name}; Time {FireTimeData.FireTime}; nightNotifications {nightNotifications}; isCanSendInCurrentTime {NotificationHelper.IsCanSendInCurrentTime(FireTimeData.FireTime)}");
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Check is can send notification.
        /// </summary>
        /// <returns>Status of send notification process.</returns>
        public bool IsCanSendNotification()
        {
            // Stamped with today's local date before any condition runs, so conditions see the
            // date of this check.
            ReceivedDate = DateTime.Today;

            bool result = true;

            // Conditions run in list order, and the first false one ends the loop; an empty list
            // yields true.
            foreach (var condition in m_conditions)
            {
                result = condition.IsCanSendNotification(this);

                if (!result)
                {
                    return result;
                }
            }

            return result;
        }

        #endregion
    }
}
