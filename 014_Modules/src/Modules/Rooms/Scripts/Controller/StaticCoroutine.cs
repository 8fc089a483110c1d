using UnityEngine;

namespace Modules.Rooms.Scripts.Controller
{
    /// <summary>
    /// Waits for coroutines that have no component of their own to ask.
    /// </summary>
    public static class StaticCoroutine
    {
        public static WaitForSeconds MyWaitForSeconds(float seconds)
        {
            return new WaitForSeconds(seconds);
        }
    }
}
