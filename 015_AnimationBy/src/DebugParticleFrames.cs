/*
 * Runs in edit mode as well as play mode and needs an Obi actor on the same object.
 */
using Obi;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(ObiActor))]
public class DebugParticleFrames : MonoBehaviour
{
	[SerializeField]
	private ObiActor actor;

	public float size;

	public void Awake()
	{
	}

	private void OnDrawGizmos()
	{
	}
}
