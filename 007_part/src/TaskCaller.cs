using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs actions later on the player loop.
/// </summary>
public class TaskCaller : SingletonMonoBehaviour<TaskCaller>
{
	public void CallActionAfterDelay(Action action, float delay)
	{
		StartCoroutine(CallAfterDelay(action, delay));
	}

	private IEnumerator CallAfterDelay(Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		action?.Invoke();
	}
}
