/*
 * Checks its particle system every half second and, once no particle in it or its children is
 * alive, deactivates or destroys its game object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	private void OnEnable()
	{
		// Coroutines stop when the object is deactivated, so starting here resumes checking
		// whenever it is re-enabled.
		this.StartCoroutine("CheckIfAlive");
	}

	private IEnumerator CheckIfAlive()
	{
		for (;;)
		{
			yield return new WaitForSeconds(0.5f);
			if (!base.GetComponent<ParticleSystem>().IsAlive(true))
			{
				if (this.OnlyDeactivate)
				{
					base.gameObject.SetActive(false);
				}
				else
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
		}
	}
}
