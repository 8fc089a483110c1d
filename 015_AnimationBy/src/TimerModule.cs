/*
 * Succeeds after a serialized duration: the coroutine sums Time.deltaTime each frame and calls
 * OnModuleSuccess once the total reaches it, at once if the duration is zero or negative.
 */
using System.Collections;
using UnityEngine;

public class TimerModule : ModuleClass
{
	[SerializeField]
	private float time;

	public override ModuleType ModuleType => ModuleType.None;

	public override void StartModule()
	{
		StartCoroutine(Timer(time));
	}

	private IEnumerator Timer(float time)
	{
		float elapsedTime = 0f;

		while (elapsedTime < time)
		{
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		OnModuleSuccess();
	}
}
