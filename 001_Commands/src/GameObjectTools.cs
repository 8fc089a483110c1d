using UnityEngine;

public static class GameObjectTools
{
	
	/// <summary>
	/// Works from a GameObject, not a single Renderer or Collider.
	/// </summary>
	public static Bounds GetGameObjectBounds(GameObject gObject)
	{
		return default(Bounds);
	}
}
