/*
 * Notification asset whose title and subtitle pass through a formatting logic asset on every read,
 * while fire time and conditions come from the base class.
 */
using NotificationSystem.Scripts.Data.FormattingLogic;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.NotificationData
{
    [CreateAssetMenu(menuName = "NotificationSystem/FormattedNotificationData", fileName = "FormattedNotificationData")]
    public class FormattedNotificationData : NotificationData
    {
        #region Fields

        /// <summary>
        /// Must be assigned in the Inspector; reading Title or SubTitle while it is null throws.
        /// </summary>
        [SerializeField]
        private DefaultFormattingLogic m_formattingLogic = null;

        #endregion
        #region Properties

        public override string Title => m_formattingLogic.GetFormattedText(m_title);

        public override string SubTitle => m_formattingLogic.GetFormattedText(m_subTitle);

        #endregion
    }
}
