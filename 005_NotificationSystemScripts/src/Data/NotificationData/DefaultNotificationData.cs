/*
 * Plain notification asset, creatable from the asset menu, that uses the base class's text, fire
 * time and conditions unchanged.
 */
using UnityEngine;

namespace NotificationSystem.Scripts.Data.NotificationData
{
    [CreateAssetMenu(menuName = "NotificationSystem/DefaultNotificationData", fileName = "DefaultNotificationData")]
    public class DefaultNotificationData : NotificationData
    {
    }
}
