// Lean Touch's LeanFinger: plain stand-in holding the finger data that the host sets and the code reads.
using UnityEngine;

namespace Lean.Touch
{
	public class LeanFinger
	{
		public int Index;
		public Vector2 StartScreenPosition;
		public Vector2 LastScreenPosition;
		public Vector2 ScreenPosition;
		public bool Up;
		public bool StartedOverGui;

		public bool IsOverGui => false;

		/// <summary>Where the finger's last snapshot was taken: the host takes one at each move, so its screen position.</summary>
		public Vector2 SnapshotScreenPosition => ScreenPosition;

		public Vector2 ScreenDelta => ScreenPosition - LastScreenPosition;

		public Vector2 ScaledDelta => ScreenDelta;
	}
}
