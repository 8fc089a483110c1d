using Lean.Touch;
using UnityEngine;

namespace RemoveScreenProtector
{
	/// <summary>
	/// The protector on the screen: a finger that grabs it peels it by dragging along its right;
	/// peeled past the auto-remove value it comes off by itself, else it falls back when let go. As
	/// an ITickable, the protector ticks it every frame.
	/// </summary>
	public class ScreenProtectorRemoveState : IScreenProtectorState, IFingerEvents, ITickable
	{
		private bool isSelectScreenProtector;
		private Vector3 startPoint;
		private float currentAnimationTime;
		private bool autoRemoveActive;

		public ScreenProtectorRemoveState(ScreenProtector screenProtector)
		{
			ScreenProtector = screenProtector;
		}

		/// <summary>
		/// Get-only, so it can be assigned only during construction.
		/// </summary>
		public ScreenProtector ScreenProtector { get; }

		public void OnFingerDown(LeanFinger finger)
		{
			if (autoRemoveActive)
				return;
			isSelectScreenProtector = ScreenProtector.IsHit(Camera.main.ScreenPointToRay(finger.ScreenPosition), out _);
			startPoint = finger.ScreenPosition;
		}

		/// <summary>The drag in pixels along the protector's right, times the remove factor, is the peel.</summary>
		public void OnFingerSet(LeanFinger finger)
		{
			if (!isSelectScreenProtector || autoRemoveActive)
				return;

			Vector3 right = Camera.main.WorldToScreenPoint(ScreenProtector.transform.position + ScreenProtector.Right)
				- Camera.main.WorldToScreenPoint(ScreenProtector.transform.position);
			float drag = Vector3.Dot((Vector3)finger.ScreenPosition - startPoint, right.normalized);
			currentAnimationTime = Mathf.Clamp01(drag * ScreenProtector.RemoveSettings.removeFactor);
			ScreenProtector.RemoveAnimationTime = currentAnimationTime;
			autoRemoveActive = currentAnimationTime >= ScreenProtector.RemoveSettings.autoRemoveValue;
		}

		public void OnFingerUp(LeanFinger finger)
		{
			isSelectScreenProtector = false;
			if (!autoRemoveActive)
				ScreenProtector.RemoveAnimationTime = currentAnimationTime = 0f;
		}

		/// <summary>Once auto-removing, the peel runs on to its end and the protector is removed.</summary>
		public void Tick()
		{
			if (!autoRemoveActive)
				return;

			currentAnimationTime += ScreenProtector.RemoveSettings.animationSpeed * Time.deltaTime;
			ScreenProtector.RemoveAnimationTime = currentAnimationTime;
			if (currentAnimationTime >= 1f)
			{
				autoRemoveActive = false;
				ScreenProtector.State = new ScreenProtectorRemovedState(ScreenProtector);
			}
		}
	}
}
