// UnityEngine.Input and Touch: plain stand-in; the host sets the mouse position, the mouse buttons and the touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }

		private static readonly Dictionary<int, (bool held, int downFrame, int upFrame)> s_mouseButtons = new Dictionary<int, (bool, int, int)>();

		static Input() => EngineHost.Resetting += s_mouseButtons.Clear;

		/// <summary>Host: presses or releases a mouse button; it reads as down or up during the next frame.</summary>
		public static void SetMouseButton(int button, bool pressed)
		{
			s_mouseButtons.TryGetValue(button, out var state);
			s_mouseButtons[button] = pressed ? (true, Time.frameCount + 1, state.upFrame) : (false, state.downFrame, Time.frameCount + 1);
		}

		public static bool GetMouseButton(int button) => s_mouseButtons.TryGetValue(button, out var state) && state.held;

		public static bool GetMouseButtonDown(int button) => s_mouseButtons.TryGetValue(button, out var state) && state.downFrame == Time.frameCount;

		public static bool GetMouseButtonUp(int button) => s_mouseButtons.TryGetValue(button, out var state) && state.upFrame == Time.frameCount;

		public static readonly List<Touch> Touches = new List<Touch>();

		public static int touchCount => Touches.Count;

		public static Touch GetTouch(int index) => Touches[index];
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}
}
