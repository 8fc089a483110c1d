using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Events;

namespace Lean.Touch
{
	/// <summary>This component will run UnityEvents and C# events based on finger set state.</summary>
	[HelpURL(LeanTouch.PlusHelpUrlPrefix + "LeanFingerSet")]
	[AddComponentMenu(LeanTouch.ComponentPathPrefix + "Finger Set")]
	public partial class LeanFingerSet : MonoBehaviour
	{
		public enum CoordinateType
		{
			ScaledPixels,
			ScreenPixels,
			ScreenPercentage
		}

		[System.Serializable] public class LeanFingerEvent : UnityEvent<LeanFinger> {}
		[System.Serializable] public class FloatEvent : UnityEvent<float> {}
		[System.Serializable] public class Vector2Event : UnityEvent<Vector2> {}
		[System.Serializable] public class Vector3Event : UnityEvent<Vector3> {}
		[System.Serializable] public class Vector3Vector3Event : UnityEvent<Vector3, Vector3> {}

		/// <summary>If you want this component to ignore fingers that began over the GUI, then set this to true.</summary>
		[Tooltip("Ignore fingers that began over the GUI?")]
		public bool IgnoreStartedOverGui;
		
		/// <summary>If you want this component to ignore fingers that are currently over the GUI, then set this to true.</summary>
		[Tooltip("Ignore fingers that are currently over the GUI?")]
		public bool IgnoreIsOverGui;

		/// <summary>If you want this component to ignore fingers that have not moved, then set this to true.</summary>
		[Tooltip("Ignore fingers that have not moved?")]
		public bool IgnoreIfStatic;

		/// <summary>If you want this component to only work with fingers that select a <b>LeanSelectable</b>, then specify the <b>LeanSelectable</b> here.</summary>
		[Tooltip("If set, only fingers selecting this will be used.")]
		public LeanSelectable RequiredSelectable;

		/// <summary>This allows you to control how the screen delta is calculated.
		/// ScaledPixels = The delta in pixels scaled to the screen resolution.
		/// ScreenPixels = The delta in raw screen pixels.
		/// ScreenPercentage = The delta relative to the screen size.</summary>
		[Tooltip("How the screen delta is calculated.")]
		public CoordinateType Coordinate;

		/// <summary>The screen delta will be multiplied by this, so you can control the feeling of the motion.</summary>
		[Tooltip("The screen delta will be multiplied by this.")]
		public float Multiplier = 1.0f;

		[FormerlySerializedAs("onFinger")]
		[SerializeField]
		private LeanFingerEvent onFinger;

		[FormerlySerializedAs("onDelta")]
		[SerializeField]
		private Vector2Event onDelta;

		[SerializeField]
		private FloatEvent onDistance;

		public LeanScreenDepth ScreenDepth;

		[SerializeField]
		private Vector3Event onWorldFrom;

		[SerializeField]
		private Vector3Event onWorldTo;

		[SerializeField]
		private Vector3Event onWorldDelta;

		[SerializeField]
		private Vector3Vector3Event onWorldFromTo;

		/// <summary>This event is invoked when scale receives an updated finger set.</summary>
		public LeanFingerEvent OnFinger { get { if (onFinger == null) onFinger = new LeanFingerEvent(); return onFinger; } }

		/// <summary>This event is invoked when the set delta value changes.</summary>
		public Vector2Event OnDelta { get { if (onDelta == null) onDelta = new Vector2Event(); return onDelta; } }

		/// <summary>This event is invoked when the set distance value changes.</summary>
		public FloatEvent OnDistance { get { if (onDistance == null) onDistance = new FloatEvent(); return onDistance; } }

		/// <summary>This event is invoked when the World From value changes, with the start world position.</summary>
		public Vector3Event OnWorldFrom { get { if (onWorldFrom == null) onWorldFrom = new Vector3Event(); return onWorldFrom; } }

		/// <summary>This event is invoked when the World To value changes, with the end world position.</summary>
		public Vector3Event OnWorldTo { get { if (onWorldTo == null) onWorldTo = new Vector3Event(); return onWorldTo; } }

		/// <summary>This event is invoked when the World Delta value changes.</summary>
		public Vector3Event OnWorldDelta { get { if (onWorldDelta == null) onWorldDelta = new Vector3Event(); return onWorldDelta; } }

		/// <summary>This event is invoked when the World From/To values change, the start and end world position.</summary>
		public Vector3Vector3Event OnWorldFromTo { get { if (onWorldFromTo == null) onWorldFromTo = new Vector3Vector3Event(); return onWorldFromTo; } }
		
		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
			LeanTouch.EnsureExists();

			// Paired with OnDisable so each enabled period holds one subscription.
			LeanTouch.OnFingerSet += HandleFingerSet;
		}

		protected virtual void OnDisable()
		{
			// Try and Unsubscribe
			LeanTouch.OnFingerSet -= HandleFingerSet;
		}

		/// <summary>
		/// Runs for every finger LeanTouch reports as set. Each Ignore flag enables only its own
		/// test, and a null RequiredSelectable accepts every finger.
		/// </summary>
		private void HandleFingerSet(LeanFinger finger)
		{
			// IgnoreIfStatic tests the raw ScreenDelta, so it does not depend on Coordinate or
			// Multiplier.
			if ((IgnoreStartedOverGui == false || finger.StartedOverGui == false) &&
			    (IgnoreIsOverGui == false || finger.IsOverGui == false) &&
			    (IgnoreIfStatic == false || finger.ScreenDelta != Vector2.zero) &&
			    (RequiredSelectable == null || RequiredSelectable.IsSelectedBy(finger) == true))
			{
				// Listeners receive the finger, then the delta, then the distance, then the world
				// values, in that order.
				var screenFrom = finger.LastScreenPosition;
				var screenTo   = finger.ScreenPosition;
				// ScaledDelta is the default, so ScaledPixels needs no branch below.
				var delta      = finger.ScaledDelta;

				if (Coordinate == CoordinateType.ScreenPixels)
				{
					delta = finger.ScreenDelta;
				}
				else if (Coordinate == CoordinateType.ScreenPercentage)
				{
					// Each axis is divided by its own screen size, e.g. a ScreenDelta of (54, 96)
					// on a 1080x1920 screen gives (0.05, 0.05).
					delta    = finger.ScreenDelta;
					delta.x /= Screen.width;
					delta.y /= Screen.height;
				}

				// Applied after the unit conversion, so with Multiplier 2 the example above
				// becomes (0.1, 0.1), and the distance below scales with it.
				delta *= Multiplier;

				// Invoke generic
				if (onFinger != null) onFinger.Invoke(finger);

				// Invoke delta
				if (onDelta != null)
				{
					onDelta.Invoke(delta);
				}

				// Invoke distance
				if (onDistance != null)
				{
					onDistance.Invoke(delta.magnitude);
				}

				// Invoke world
				if (onWorldTo != null || onWorldFrom != null || onWorldDelta != null || onWorldFromTo != null)
				{
					// Conversion runs only when some world event exists. The world values come
					// from screen positions, so Coordinate and Multiplier never affect them.
					var worldTo   = ScreenDepth.Convert(screenTo, gameObject);
					var worldFrom = ScreenDepth.Convert(screenFrom, gameObject);

					if (onWorldTo != null)
					{
						onWorldTo.Invoke(worldTo);
					}

					if (onWorldFrom != null)
					{
						onWorldFrom.Invoke(worldFrom);
					}

					if (onWorldDelta != null)
					{
						// The displacement between the last and current screen positions, both
						// converted with the same ScreenDepth.
						onWorldDelta.Invoke(worldTo - worldFrom);
					}

					if (onWorldFromTo != null)
					{
						onWorldFromTo.Invoke(worldFrom, worldTo);
					}
				}
			}
		}
	}
}
