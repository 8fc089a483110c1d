using DG.Tweening;
using Lean.Touch;
using UnityEngine;

namespace RemoveScreenProtector
{
	public class ScreenProtector : ModuleClass
	{
		[SerializeField] private ScreenProtectorRemoveSettings removeSettings;
		[SerializeField] private ScreenProtectorRemovedSettings removedSettings;
		/// <summary>
		/// Serialized, so the scale is set per instance in the inspector.
		/// </summary>
		[SerializeField] private Vector3 m_removingScale;
		private Animator animator;

		public override ModuleType ModuleType
		{
			get { return default(ModuleType); }
		}

		/// <summary>
		/// The public setter lets code outside this class swap the current state object.
		/// </summary>
		public IScreenProtectorState State { get; set; }

		private float m_removeAnimationTime;

		/// <summary>How far the protector is peeled, 0 to 1: it shrinks toward the removing scale.</summary>
		public float RemoveAnimationTime
		{
			get { return m_removeAnimationTime; }
			set
			{
				m_removeAnimationTime = Mathf.Clamp01(value);
				transform.localScale = Vector3.Lerp(Vector3.one, m_removingScale, m_removeAnimationTime);
			}
		}

		public ScreenProtectorRemoveSettings RemoveSettings
		{
			get { return removeSettings; }
		}

		public ScreenProtectorRemovedSettings RemovedSettings
		{
			get { return removedSettings; }
		}

		/// <summary>The direction the protector is peeled in.</summary>
		public Vector3 Right
		{
			get { return transform.right; }
		}

		protected override void Awake()
		{
			base.Awake();
			animator = GetComponent<Animator>();
			SetInteractionArray(new[] { gameObject });
			State = new ScreenProtectorRemoveState(this);
		}

		/// <summary>
		/// Overrides ModuleClass.Update, so any per-frame work of the base runs only if this
		/// override calls it. The state that ticks is ticked each frame.
		/// </summary>
		public override void Update()
		{
			base.Update();
			if (IsModuleActive && State is ITickable tickable)
				tickable.Tick();
		}

		public override void StartModule()
		{
			base.StartModule();
			LeanTouch.OnFingerDown += OnFingerDown;
			LeanTouch.OnFingerSet += OnFingerSet;
			LeanTouch.OnFingerUp += OnFingerUp;
		}

		public override void DeactivateModule()
		{
			LeanTouch.OnFingerDown -= OnFingerDown;
			LeanTouch.OnFingerSet -= OnFingerSet;
			LeanTouch.OnFingerUp -= OnFingerUp;
			base.DeactivateModule();
		}

		public override void Demine()
		{
			State = new ScreenProtectorRemovedState(this);
		}

		/// <summary>The protector flies up off the screen, then the module completes.</summary>
		public void StartRemoveAnimation()
		{
			animator?.SetTrigger("Remove");
			transform.DOMove(transform.position + Vector3.up * removedSettings.yOffset, removedSettings.speed)
				.SetEase(removedSettings.ease)
				.OnComplete(() => OnModuleSuccess());
		}

		/// <summary>
		/// C# requires the out parameter to be assigned on every return, including a false one.
		/// </summary>
		public bool IsHit(Ray ray, out RaycastHit hit)
		{
			return Physics.Raycast(ray, out hit) && hit.transform == transform;
		}

		private void OnFingerDown(LeanFinger finger)
		{
			if (!completed && State is IFingerEvents events)
				events.OnFingerDown(finger);
		}

		private void OnFingerSet(LeanFinger finger)
		{
			if (!completed && State is IFingerEvents events)
				events.OnFingerSet(finger);
		}

		private void OnFingerUp(LeanFinger finger)
		{
			if (!completed && State is IFingerEvents events)
				events.OnFingerUp(finger);
		}
	}
}
