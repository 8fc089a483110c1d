/*
 * Holds a pendulum Obi collider and a private rope generator; Start is declared as a coroutine.
 */
using System.Collections;
using Obi;
using UnityEngine;

public class RuntimeRopeGeneratorUse : MonoBehaviour
{
	public ObiCollider pendulum;

	private RuntimeRopeGenerator rg;

	public IEnumerator Start()
	{
		return null;
	}

	public void Update()
	{
	}
}
