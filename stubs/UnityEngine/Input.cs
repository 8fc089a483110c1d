// UnityEngine.Input and Touch: plain stand-in; the host sets the mouse position and the touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }

		public static readonly List<Touch> Touches = new List<Touch>();

		public static int touchCount => Touches.Count;

		public static Touch GetTouch(int index) => Touches[index];
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}
}
