using UnityEngine;

namespace Ext.Noop
{
    /// <summary>
    /// Analytics that sends nowhere: an event is only logged.
    /// </summary>
    public static class NoopAnalytics
    {
        public static void SendEvent(string eventName)
        {
            Debug.Log("Analytics event: " + eventName);
        }
    }
}
