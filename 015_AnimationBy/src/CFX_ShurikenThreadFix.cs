/*
 * On macOS players with multithreaded graphics, collects all child particle systems on enable; one
 * frame later it simulates each at zero time without restarting and plays it. On other platforms
 * it does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;

	private void OnEnable()
	{
		if (Application.platform == RuntimePlatform.OSXPlayer && SystemInfo.graphicsMultiThreaded)
		{
			this.systems = base.GetComponentsInChildren<ParticleSystem>();
			base.StartCoroutine("WaitFrame");
		}
	}

	private IEnumerator WaitFrame()
	{
		yield return null;
		foreach (ParticleSystem particleSystem in this.systems)
		{
			particleSystem.Simulate(0f, false, false);
			particleSystem.Play(false);
		}
		this.systems = null;
		yield break;
	}
}
