// UnityEngine.Input and Touch: plain stand-in; the host sets the mouse position, the mouse buttons, the axes and the touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }

		/// <summary>Host: the virtual axes' values (Horizontal, Vertical, Jump...); an axis not set is 0.</summary>
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0f;

		public static readonly List<Touch> Touches = new List<Touch>();

		public static int touchCount => Touches.Count;

		public static Touch GetTouch(int index) => Touches[index];

		private static readonly Dictionary<int, int> s_mouseButtonsDownFrame = new Dictionary<int, int>();
		private static readonly Dictionary<int, int> s_mouseButtonsUpFrame = new Dictionary<int, int>();

		static Input() => EngineHost.Resetting += () =>
		{
			Axes.Clear();
			s_mouseButtonsDownFrame.Clear();
			s_mouseButtonsUpFrame.Clear();
		};

		/// <summary>The host presses or releases a mouse button; a button pressed is down, a button released up, in the next frame.</summary>
		public static void SetMouseButton(int button, bool pressed)
		{
			if (!pressed)
			{
				if (s_mouseButtonsDownFrame.Remove(button))
					s_mouseButtonsUpFrame[button] = Time.frameCount + 1;
			}
			else if (!s_mouseButtonsDownFrame.ContainsKey(button))
				s_mouseButtonsDownFrame[button] = Time.frameCount + 1;
		}

		public static bool GetMouseButton(int button) => s_mouseButtonsDownFrame.ContainsKey(button);

		public static bool GetMouseButtonDown(int button) => s_mouseButtonsDownFrame.TryGetValue(button, out int frame) && frame == Time.frameCount;

		public static bool GetMouseButtonUp(int button) => s_mouseButtonsUpFrame.TryGetValue(button, out int frame) && frame == Time.frameCount;

		/// <summary>A phone has no keyboard: no key is ever pressed.</summary>
		public static bool GetKeyDown(KeyCode key) => false;

		public static bool GetKeyUp(KeyCode key) => false;
	}

	public struct Touch
	{
		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }

		public int fingerId { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
