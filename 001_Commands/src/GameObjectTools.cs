/*
 * Computes one world-space box that encloses every renderer on an object and on its children.
 */
using UnityEngine;

public static class GameObjectTools
{
	
	public static Bounds GetGameObjectBounds(GameObject gObject)
	{
		Renderer[] renderers = gObject.GetComponentsInChildren<Renderer>();
		// With no renderers, the result is a zero-size box at the object's position.
		if (renderers.Length == 0)
			return new Bounds(gObject.transform.position, Vector3.zero);

		Bounds bounds = renderers[0].bounds;
		foreach (Renderer renderer in renderers)
			bounds.Encapsulate(renderer.bounds);
		return bounds;
	}
}
