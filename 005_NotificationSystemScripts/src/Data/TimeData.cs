/*
 * An hour and minute edited in the inspector, with no range checks.
 */
using System;

namespace NotificationSystem.Scripts.Data
{
    [Serializable]
    public struct TimeData
    {
        public int hours;
        public int minutes;
    }
}
