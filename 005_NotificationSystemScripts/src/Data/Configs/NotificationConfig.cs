using NotificationSystem.Scripts.Data.Conditions;
using NotificationSystem.Scripts.Data.FormattingLogic;
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using NotificationSystem.Scripts.Logic;
using Unity.Notifications.Android;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.Configs
{
    /// <summary>
    /// Asset made from the Create menu, so each configuration is a separate ScriptableObject that
    /// can be swapped without code changes.
    /// </summary>
    [CreateAssetMenu(
        fileName = "NewNotificationConfiguration",
        menuName = "Notification Configuration/Notification Config")]
    public class NotificationConfig : ScriptableObject
    {
        /// <summary>
        /// Applied after a session ends; the unit is not set here, so keep it consistent with
        /// whatever reads it.
        /// </summary>
        [Tooltip("Notifications will not return before the indicated amount of time passes.")]
        public int endSessionTimer;

        /// <summary>
        /// Gets the notification logic of the platform the game is built for.
        /// </summary>
        public NotificationLogic GetNotificationLogic()
        {
#if UNITY_ANDROID
            return new AndroidNotificationLogic();
#else
            return null;
#endif
        }
    }
}
