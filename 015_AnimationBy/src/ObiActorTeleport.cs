/*
 * References a public Obi actor; its Teleport coroutine ends as soon as it is first advanced.
 */
using System.Collections;
using Obi;
using UnityEngine;

public class ObiActorTeleport : MonoBehaviour
{
	public ObiActor actor;

	private void Update()
	{
	}

	private IEnumerator Teleport()
	{
		yield break;
	}
}
