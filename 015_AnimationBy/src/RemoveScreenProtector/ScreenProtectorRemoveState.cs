using Lean.Touch;
using UnityEngine;
using Zenject;

namespace RemoveScreenProtector
{
	/// <summary>
	/// As an ITickable, Zenject calls Tick every frame once this is bound.
	/// </summary>
	public class ScreenProtectorRemoveState : IScreenProtectorState, IFingerEvents, ITickable
	{
		private bool isSelectScreenProtector;
		private Vector3 startPoint;
		private float currentAnimationTime;
		private bool autoRemoveActive;

		/// <summary>
		/// Get-only, so it can be assigned only during construction.
		/// </summary>
		public ScreenProtector ScreenProtector { get; }

		public void OnFingerDown(LeanFinger finger)
		{
		}

		public void OnFingerSet(LeanFinger finger)
		{
		}

		public void OnFingerUp(LeanFinger finger)
		{
		}

		public void Tick()
		{
		}
	}
}
