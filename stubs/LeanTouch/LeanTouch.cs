// Lean Touch's LeanTouch: plain stand-in; its static finger events are raised by the host (the start or a test) as the device's touches would, its fingers pressing the device's touches (Input).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
	public class LeanTouch : MonoBehaviour
	{
		public const string HelpUrlPrefix = "https://carloswilkes.com/Documentation/LeanTouch#";
		public const string PlusHelpUrlPrefix = "https://carloswilkes.com/Documentation/LeanTouchPlus#";
		public const string ComponentPathPrefix = "Lean/Touch/";

		public static event Action<LeanFinger> OnFingerDown;
		public static event Action<LeanFinger> OnFingerSet;
		public static event Action<LeanFinger> OnFingerUp;
		public static event Action<LeanFinger> OnFingerTap;

		/// <summary>The fingers now on the screen.</summary>
		public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

		static LeanTouch() => EngineHost.Resetting += Reset;

		public static void EnsureExists()
		{
		}

		/// <summary>Host: a finger touches the screen at the given point.</summary>
		public static LeanFinger Down(int index, Vector2 screenPosition)
		{
			var finger = new LeanFinger { Index = index, StartScreenPosition = screenPosition, LastScreenPosition = screenPosition, ScreenPosition = screenPosition };
			Fingers.Add(finger);
			Input.Touches.Add(new UnityEngine.Touch { fingerId = index, position = screenPosition, phase = TouchPhase.Began });
			Input.mousePosition = screenPosition;
			Input.SetMouseButton(0, true);
			OnFingerDown?.Invoke(finger);
			OnFingerSet?.Invoke(finger);
			return finger;
		}

		/// <summary>Host: a finger on the screen moves to the given point.</summary>
		public static void Move(LeanFinger finger, Vector2 screenPosition)
		{
			finger.LastScreenPosition = finger.ScreenPosition;
			finger.ScreenPosition = screenPosition;
			Press(finger, TouchPhase.Moved);
			Input.mousePosition = screenPosition;
			OnFingerSet?.Invoke(finger);
		}

		/// <summary>Host: a finger leaves the screen; a finger that stayed near its start is also a tap.</summary>
		public static void Up(LeanFinger finger, bool tap = true)
		{
			finger.Up = true;
			Fingers.Remove(finger);
			Input.Touches.RemoveAll(touch => touch.fingerId == finger.Index);
			Input.SetMouseButton(0, false);
			OnFingerUp?.Invoke(finger);
			if (tap)
			{
				OnFingerTap?.Invoke(finger);
			}
		}

		/// <summary>The device's touch of the finger, at its place and in its phase.</summary>
		private static void Press(LeanFinger finger, TouchPhase phase)
		{
			int index = Input.Touches.FindIndex(touch => touch.fingerId == finger.Index);
			if (index >= 0)
				Input.Touches[index] = new UnityEngine.Touch { fingerId = finger.Index, position = finger.ScreenPosition, phase = phase };
		}

		/// <summary>Host: a short touch and release at one point.</summary>
		public static void Tap(Vector2 screenPosition, int index = 0) => Up(Down(index, screenPosition));

		/// <summary>Host: forgets every subscriber and finger, as a fresh start of the player does.</summary>
		public static void Reset()
		{
			OnFingerDown = OnFingerSet = OnFingerUp = OnFingerTap = null;
			Fingers.Clear();
			Input.Touches.Clear();
		}
	}
}
