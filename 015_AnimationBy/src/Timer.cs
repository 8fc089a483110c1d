using System;
using System.Collections;
using UnityEngine;

/// <summary>Runs an action after a delay, on the given behaviour's coroutines.</summary>
public static class Timer
{
    public static Coroutine Schedule(MonoBehaviour owner, float delay, Action action) => owner.StartCoroutine(Run(delay, action));

    private static IEnumerator Run(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
