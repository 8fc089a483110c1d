// Lean Touch's LeanScreenDepth: working replacement of the default conversion, a screen point to the world point at a fixed distance before the main camera.
using System;
using UnityEngine;

namespace Lean.Touch
{
	[Serializable]
	public struct LeanScreenDepth
	{
		public float Distance;

		public Vector3 Convert(Vector2 screenPoint, GameObject gameObject = null)
		{
			Camera camera = Camera.main;
			return camera == null ? (Vector3)screenPoint : camera.ScreenPointToRay(screenPoint).GetPoint(Distance);
		}
	}
}
