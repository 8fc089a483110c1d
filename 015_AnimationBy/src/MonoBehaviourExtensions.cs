using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtensions
{
    /// <summary>
    /// Runs the action after the delay (seconds of the game's clock) on the behaviour's coroutines.
    /// </summary>
    public static Coroutine DelayedCall(this MonoBehaviour behaviour, float delay, Action action)
    {
        return behaviour.StartCoroutine(DelayedCallRoutine(delay, action));
    }

    private static IEnumerator DelayedCallRoutine(float delay, Action action)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        action?.Invoke();
    }
}
