/*
 * Base asset for formatting; subclasses map raw notification text to the displayed string.
 */
using NotificationSystem.Scripts.Data.NotificationData;
using UnityEngine;

namespace NotificationSystem.Scripts.Data.FormattingLogic
{
    public abstract class DefaultFormattingLogic : ScriptableObject
    {
        public abstract string GetFormattedText(string text);
    }
}
